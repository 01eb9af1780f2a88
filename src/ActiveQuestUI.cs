/*
 * Shows one active quest. Child objects named NameLabel, DescLabel, RewardValueLabel and Medals
 * are bound to label and image components while children are parsed. UpdateQuest later fills them
 * from a quest record. Localize sets the reward caption, so RewardValueLabel must already be
 * parsed when it runs.
 */
using UnityEngine;

public class ActiveQuestUI : ClipUI
{
	private LabelUI questNameLabel;
	private LabelUI questDescriprionLabel;
	private ValueLabelUI questRewardLabel;
	private IndexImageListUI medalImage;

	protected override void OnInit()
	{
		base.OnInit();
	}

	protected override ChildrenParseResult OnChildParse(Transform child, int index)
	{
		switch (child.name)
		{
		case "NameLabel":
			questNameLabel = AddComponent<LabelUI> (child);
			return ChildrenParseResult.CONTINUE;
		case "DescLabel":
			questDescriprionLabel = AddComponent<LabelUI> (child);
			return ChildrenParseResult.CONTINUE;
		case "RewardValueLabel":
			questRewardLabel = AddComponent<ValueLabelUI> (child);
			return ChildrenParseResult.CONTINUE;
		case "Medals":
			medalImage = AddComponent<IndexImageListUI> (child);
			return ChildrenParseResult.CONTINUE;
		default:
			return base.OnChildParse(child, index);
		}
	}

	public override void Localize()
	{
		base.Localize ();
		questRewardLabel.labelText = Locale.quest_reward_label;
	}

	/// <summary>
	/// A null quest leaves every field showing its previous content. The medal list shows the entry
	/// whose index equals the quest's difficulty value.
	/// </summary>
	public void UpdateQuest(QuestDataVo quest)
	{
		if (quest != null) {
			questNameLabel.labelText = quest.name;
			questDescriprionLabel.labelText = quest.description;
			questRewardLabel.labelValue = quest.reward.ToString ();
			medalImage.Show ((int)quest.difficulty);
		}
	}
}
