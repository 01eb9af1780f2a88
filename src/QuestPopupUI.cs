/*
 * Quest popup that shows the active quest from a QuestManager: its name, description, status and
 * either the reward or the progress. A completed quest shows image index 1 and the reward in
 * green; an unfinished one shows index 2 and "result/target" progress in red. Closing a completed
 * quest adds the reward to user cash, with a flying value effect toward the cash label.
 */
using UnityEngine;
using DG.Tweening;

public class QuestPopupUI : PanelUI
{

	private LabelUI statusLabel;
	private LabelUI nameLabel;
	private LabelUI descriptionLabel;
	private LabelUI rewardLabel;
	private IndexImageListUI statusImage;
	private IndexImageListUI rewardImage;
	private IndexImageListUI medalImage;

    /// <summary>
    /// The quest and its completion flag are kept from OpenPopup, so CloseButtonClick pays the
    /// reward for the same quest that was shown.
    /// </summary>
    private QuestDataVo quest;
    private bool isCompleted;
    /// <summary>
    /// Channels are given on a 0 to 255 scale and divided by 255 for Unity's 0 to 1 range; 134,
    /// 217, 26 is a green and 219, 66, 58 a red.
    /// </summary>
    private Color rewardCompleteColor = new Color(134/255f, 217/255f, 26/255f);
    private Color rewardInCompleteColor = new Color(219/255f, 66/255f, 58/255f);

    protected override void OnInit()
    {
        base.OnInit();
        visible = false;
    }

    public override void Localize()
    {
        base.Localize();
        closeButton.label = Locale.confirm_button_ok;
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        switch (child.name)
        {
            case "NameLabel":
                nameLabel = ClipUI.AddComponent<LabelUI>(child);
                break;

            case "StatusLabel":
                statusLabel = ClipUI.AddComponent<LabelUI>(child);
                break;

            case "DescLabel":
                descriptionLabel = ClipUI.AddComponent<LabelUI>(child);
                break;

            case "RewardLabel":
                rewardLabel = ClipUI.AddComponent<LabelUI>(child);
                break;

            case "StatusImage":
                statusImage = ClipUI.AddComponent<IndexImageListUI>(child);
                break;

            case "RewardImage":
                rewardImage = ClipUI.AddComponent<IndexImageListUI>(child);
                break;

            default:
                return base.OnChildParse(child, index);
        }
        return ChildrenParseResult.CONTINUE;
    }

    public void OpenPopup(QuestManager questManager)
    {
        quest = questManager.activeQuest;
        isCompleted = questManager.isCompleted;

        // With no active quest the popup closes instead of opening empty.
        if (quest == null)
        {
            Close();
            return;
        }

        if (isCompleted)
        {
            statusLabel.labelText = Locale.quest_status_completed;
            statusImage.Show(1);
            rewardImage.Show(1);
            rewardLabel.labelText = quest.reward.ToString() + Locale.currency_sign;
            rewardLabel.textColor = rewardCompleteColor;
        }
        else
        {
            statusLabel.labelText = Locale.quest_status_incompleted;
            statusImage.Show(2);
            rewardImage.Show(2);
            rewardLabel.textColor = rewardInCompleteColor;
            if (quest.category == QuestCategory.STATE_LOW_MAX_AMOUNT)
            {
                // For this category fewer than 12 pancakes are shown as progress out of a fixed 12,
                // for example 7 baked gives "7/12"; from 12 it falls back to the quest's own
                // result and target.
                if (questManager.stats.bakedPancakes < 12)
                {
                    rewardLabel.labelText = questManager.stats.bakedPancakes.ToString() + "/12";
                }
                else
                {
                    rewardLabel.labelText = questManager.resultValue.ToString() + "/" + quest.value;
                }
            }
            else
            {
                // Progress is the manager's result over the quest's target; for example, result 3
                // with value 10 gives "3/10".
                rewardLabel.labelText = questManager.resultValue.ToString() + "/" + quest.value;
            }
        }

        nameLabel.labelText = quest.name;
        descriptionLabel.labelText = quest.description;

        // All labels and images are filled before Open, so the popup opens with the current
        // quest's text.
        Open();
    }

    protected override void CloseButtonClick()
    {
        if (isCompleted)
        {
            EffectManager.instance.CreateFlyingValueEffect(quest.reward.ToString() + Locale.currency_sign, Color.green, 1,
                transform.position, EffectManager.instance.cashLabelPosition);

            // GameTopMenuUI notices this cash change on its next update, plays the increase sound
            // and redraws the label.
            ClientDataVo.userData.cash += quest.reward;
        }

        // The base handler runs after the reward, so the panel closes only once the cash has been
        // added.
        base.CloseButtonClick();
    }
}
