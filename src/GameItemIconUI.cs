/*
 * Shows the sprite for a game item or, when there is no item, a default for its category. Sprites
 * are looked up by name in the SpriteHolder on the same object.
 */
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

	/// <summary>
	/// Names take the form kind-type-city-id, so a spatula of type 2 in city 4 gives
	/// spatula-2-city-4, and with no item the type is 0. A stove ring uses the pan name with type
	/// 0. Categories not listed here use an empty name.
	/// </summary>
	private void UpdateImage(ItemCategory category)
	{
		string spriteName = string.Empty;
		int city_id = ClientDataVo.userData.city.id;
		string type = "0";
		if (item != null) type = item.type.ToString();
		switch (category)
		{
		case ItemCategory.RING_STOVE:
			spriteName = "pan-0-city-" + city_id.ToString();
			break;
		case ItemCategory.PAN:
			spriteName = "pan-" + type + "-city-" + city_id.ToString();
			break;
		case ItemCategory.BURNER:
			spriteName = "burner-" + type + "-city-" + city_id.ToString();
			break;
		case ItemCategory.OIL:
			spriteName = "oil-" + type + "-city-" + city_id.ToString();
			break;
		case ItemCategory.SPATULA:
			spriteName = "spatula-" + type + "-city-" + city_id.ToString();
			break;
		}
		placeHolder.sprite = spriteHolder.GetSprite(spriteName);
	}

	/// <summary>
	/// Setting a category keeps any item already set, so that item's type is still used in the
	/// sprite name.
	/// </summary>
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
		set
		{
			_item = value;
			UpdateImage (_item.category);
		}
	}
}
