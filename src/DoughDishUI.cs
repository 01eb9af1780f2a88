/*
 * Draws the dough dish filling up as ingredients are added. fillValue picks a sprite from the
 * attached SpriteHolder, and a tick appears once the dish is full.
 */
using UnityEngine;

public class DoughDishUI : ClipUI
{
	private ImageUI fillImage;
	public int maxValue = 3;
	private Sprite[] spriteList;
	private int _fillValue = 0;
	private ImageUI ingredientsTick;

	protected override void OnInit()
	{
		base.OnInit();
		spriteList = GetComponent<SpriteHolder>().spriteArray;
		// This goes through the property rather than the field, so the fill image and tick are
		// hidden at start. That requires both children to be parsed already.
		fillValue = 0;
	}

	protected override ChildrenParseResult OnChildParse(Transform child, int index)
	{
		if (child.name == "FillImage")
		{
			fillImage = AddComponent<ImageUI>(child);
			return ChildrenParseResult.CONTINUE;
		}
		else if (child.name == "IngredientsTick")
		{
			ingredientsTick = AddComponent<ImageUI>(child);
			ingredientsTick.visible = true;
			return ChildrenParseResult.CONTINUE;
		}
		else
		{
			return base.OnChildParse(child, index);
		}
	}

	public int fillValue
	{
		get
		{
			return _fillValue;
		}
		set
		{
			// Values outside 0 to maxValue are ignored. Example with maxValue 3 and a holder of
			// four sprites: fill 1 uses sprite 0. Fill 3 first uses sprite 2, then is replaced by
			// the last sprite (index 3) and the tick is shown.
			if (value <= maxValue && value >= 0)
			{
				_fillValue = value;
				ingredientsTick.visible = false;
				if (value > 0) {
					if (_fillValue <= spriteList.Length) fillImage.sprite = spriteList [_fillValue - 1];
					fillImage.visible = true; 
					fillImage.SetNativeSize();
				}
				else fillImage.visible = false;
				if (value == maxValue) {
					fillImage.sprite = spriteList [spriteList.Length-1];
					ingredientsTick.visible = true;
				}
			}
		}
	}
}
