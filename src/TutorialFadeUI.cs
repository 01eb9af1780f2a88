/*
 * A tutorial overlay with eight fade images, bound by child name during parsing and all hidden
 * until a step is set. Setting step hides the whole clip and every image, then shows the clip with
 * the one image for that step. Steps without a case leave everything hidden.
 */
using UnityEngine;

public class TutorialFadeUI : ClipUI
{
    private ImageUI fadeTime;
    private ImageUI fadePan;
    private ImageUI fadeSwipe;
    private ImageUI fadeDough;
    private ImageUI fadeIngredients;
    private ImageUI fadeShop;
    private ImageUI fadeAlpha;
    private ImageUI fadeDark;

    public TutorialFadeUI()
    {
    
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        // A child whose name matches none of these falls through to the base parser. A missing
        // child leaves its field null, and setting step would then fail on it.
        switch (child.name)
        {
            case "FadeTime":
                fadeTime = AddComponent<ImageUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "FadePan":
                fadePan = AddComponent<ImageUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "FadeSwipe":
                fadeSwipe = AddComponent<ImageUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "FadeDough":
                fadeDough = AddComponent<ImageUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "FadeIngredients":
                fadeIngredients = AddComponent<ImageUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "FadeAlpha":
                fadeAlpha = AddComponent<ImageUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "FadeDark":
                fadeDark = AddComponent<ImageUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "FadeShop":
                fadeShop = AddComponent<ImageUI>(child);
                return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    protected override void OnInit()
    {
        base.OnInit();
        // Starts hidden, so nothing dims the screen before the first step is set.
        visible = false;
    }

    public TutorialStep step
    {
        set
        {
            // Resetting everything first means at most one fade image is visible, and the previous
            // step's image never lingers.
            visible = false;
            fadeTime.visible = false;
            fadePan.visible = false;
            fadeSwipe.visible = false;
            fadeDough.visible = false;
            fadeIngredients.visible = false;
            fadeAlpha.visible = false;
            fadeDark.visible = false;
            fadeShop.visible = false;
            
            switch (value)
            {
                // Several steps share one image; for example, all four pan steps use the pan fade,
                // and the mixing and shop-opened steps both use the alpha fade.
                case TutorialStep.WORK_TIME:
                    fadeTime.visible = true;
                    visible = true;
                    break;
                case TutorialStep.PAN_FILL:
                case TutorialStep.PAN_ROTATE:
                case TutorialStep.PAN_ROTATE_POPUP:
                case TutorialStep.PAN_SERVE:
                    fadePan.visible = true;
                    visible = true;
                    break;
                case TutorialStep.PAN_SERVE_POPUP:
                    fadeSwipe.visible = true;
                    visible = true;
                    break;
                case TutorialStep.DOUGH_OPEN:
                    fadeDough.visible = true;
                    visible = true;
                    break;
                case TutorialStep.DOUGH_INGREDIENTS_POPUP:
                    fadeIngredients.visible = true;
                    visible = true;
                    break;
                case TutorialStep.DOUGH_MIXING:
                case TutorialStep.BUY_PAN_SHOP_OPENED:
                    fadeAlpha.visible = true;
                    visible = true;
                    break;
                case TutorialStep.DOUGH_COMPLETE:
                case TutorialStep.BUY_PAN_SHOP_OPENED_POPUP:
                    fadeDark.visible = true;
                    visible = true;
                    break;
                case TutorialStep.BUY_PAN_OPEN_SHOP_POPUP:
                    fadeShop.visible = true;
                    visible = true;
                    break;
            }
        }
    }
}
