using UnityEngine;

public class GameItemIconUI : ClipUI
{
	private ItemDataVo _item;
	private ImageUI placeHolder;
	private SpriteHolder spriteHolder;

	protected override void OnInit()
	{
		base.OnInit ();
		visible = true;

		spriteHolder = GetComponent<SpriteHolder> ();
		placeHolder = AddComponent<ImageUI> (transform);
	}

	private void UpdateImage(ItemCategory category)
	{
		string url = string.Empty;
		int city_id = ClientDataVo.userData.city.id;
		// With no item the type part is "0", giving the default art for the category.
		string type = "0";
		if (item != null) type = item.type.ToString();
		switch (category)
		{
		case ItemCategory.RING_STOVE:
			// The stove always uses pan type 0 art for the city.
			url = "pan-0-city-" + city_id.ToString();
			break;
		case ItemCategory.PAN:
			url = "pan-" + type + "-city-" + city_id.ToString();
			break;
		case ItemCategory.BURNER:
			url = "burner-" + type + "-city-" + city_id.ToString();
			break;
		case ItemCategory.OIL:
			url = "oil-" + type + "-city-" + city_id.ToString();
			break;
		case ItemCategory.SPATULA:
			url = "spatula-" + type + "-city-" + city_id.ToString();
			break;
		}
		placeHolder.sprite = spriteHolder.GetSprite(url);
	}

	public ItemCategory category
	{
		set
		{
			UpdateImage (value);
		}
	}

	public ItemDataVo item
	{
		get
		{
			return _item;
		}
		// Setting an item takes the category from the item itself, so a null item cannot be passed
		// here.
		set
		{
			_item = value;
			UpdateImage (_item.category);
		}
	}
}
