/*
 * Shows a pancake side's frying stage as a sprite from the SpriteHolder's array. A
 * semi-transparent child named "SideAlpha" overlays the next stage to blend between the two. The
 * side starts hidden until ResetFry shows stage 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanCakeSideImageUI : ClipUI {
    private Sprite[] stateList;
    private Image sideImage;
    private Image sideAlphaImage;

    protected override void OnAwake(){
        base.OnAwake();
        visible = false;
    }

    protected override void OnInit(){
        base.OnInit();
        sideImage = GetComponent<Image>();
        stateList = GetComponent<SpriteHolder>().spriteArray;
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index){
        if (child.name == "SideAlpha"){
            sideAlphaImage = child.GetComponent<Image>();
            return ChildrenParseResult.SKIP;
        }
        return base.OnChildParse(child, index);
    }

    /// <summary>
    /// index must be a valid slot in stateList. Index 2 with alpha 0.3 shows sprite 2 under sprite
    /// 3 at 30% opacity. An alpha of 0, or the last index, hides the overlay.
    /// </summary>
    public void UpdateSprite(int index, float alpha = 0){
        sideImage.sprite = stateList[index];
        if (sideAlphaImage != null){
            if (alpha != 0 && index < stateList.Length - 1){
               if (!sideAlphaImage.IsActive())
                    sideAlphaImage.gameObject.SetActive(true);
                sideAlphaImage.sprite = stateList[index+1];
                Color color = sideAlphaImage.color;
                color.a = alpha;
                sideAlphaImage.color = color;
                
            }else if (sideAlphaImage.IsActive()){
                sideAlphaImage.gameObject.SetActive(false);
            }
        }
    }

    public void UpdateRotation(){
        Vector3 rot = Vector3.zero;
        rot.z = UnityEngine.Random.Range(0,360);
        transform.Rotate(rot);
    }

    public void UpdateSprite(PanCakeSideVo panSideVo){
        UpdateSprite(panSideVo.spriteIndex, panSideVo.spriteAlpha);
    }

    public void ResetFry(){
        visible = true;
        UpdateSprite(0);
    }
}
