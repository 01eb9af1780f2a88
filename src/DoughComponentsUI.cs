/*
 * Shows the city's image of the dough components and, inside it, icons for the last spatula and
 * oil the user owns. InitCity must run before UpdateImages, because it picks the image by city id
 * and only then binds the two icons found under that image.
 */
using UnityEngine;

public class DoughComponentsUI : IndexImageListUI
{
	public GameItemIconUI spatulaIcon;
	public GameItemIconUI oilIcon;

	protected override void OnInit()
	{
		base.OnInit();
	}

	private void AddItemIconComponent(Transform child)
	{
		if (child.name == "Oils")
		{
			oilIcon = AddComponent<GameItemIconUI>(child);
		}
		else if (child.name == "Spatulas")
		{
			spatulaIcon = AddComponent<GameItemIconUI>(child);
		}
	}

	public void InitCity()
	{
		Show(ClientDataVo.userData.city.id);
		ParseChildrens(currentImage.transform, AddItemIconComponent);
	}

	public void UpdateImages()
	{
		ItemDataVo item = ClientDataVo.userData.GetLastCategoryItem(ItemCategory.SPATULA);
		// With no item in a category, the icon falls back to that category's default sprite.
		if (item == null) spatulaIcon.category = ItemCategory.SPATULA;
		else spatulaIcon.item = item;

		item = ClientDataVo.userData.GetLastCategoryItem(ItemCategory.OIL);
		if (item == null) oilIcon.category = ItemCategory.OIL;
		else oilIcon.item = item;
	}
}
