/*
 * Runs the dough-mixing minigame: ingredients loaded for the current city are dragged onto the
 * dish in a fixed order. Finishing the order adds dough, charges cash and closes the panel after a
 * second. GameInited must be called before the panel opens, because OnOpen uses the ingredient
 * container it creates. Each drop is checked in OnItemDragged against nextIngredient, which starts
 * at MILK and advances one enum step at a time. The cash spent accumulates in _ingredientsCost
 * until ResetGame clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoughPanelUI : PanelUI
{
	private List<IndexImageUI> recipeList = new List<IndexImageUI>();
	private DoughDishUI doughDish;
	private ClipUI recipeContainer;
	private IngredientsContainerUI ingredients;
	private Transform ingredientContainer;
	private PanCakeIngredients nextIngredient;
	private int _ingredientsCost;
	private PanCakeIngredients lastIngredient {get; set;}
	private DoughComponentsUI componentsUI;

	protected override void OnInit()
	{
		base.OnInit();
		visible = false;
	}

	protected override ChildrenParseResult OnChildParse(Transform child, int index)
	{
		switch (child.name)
		{
		case "DoughDish":
			doughDish = AddComponent<DoughDishUI>(child);
			return ChildrenParseResult.CONTINUE;
		case "IngredientsContainer":
			ingredientContainer = child;
			return ChildrenParseResult.CONTINUE;
		case "RecipeContainer":
			recipeContainer = AddComponent<ClipUI>(child);
			ParseChildrens(child, ParseRecipeItem);
			return ChildrenParseResult.CONTINUE;
		case "Components":
			componentsUI = AddComponent<DoughComponentsUI>(child);
			return ChildrenParseResult.CONTINUE;
		default:
			return base.OnChildParse(child, index);
		}
	}

	private void ParseRecipeItem(Transform child) {
		recipeList.Add(AddComponent<IndexImageUI>(child));
	}

	/// <summary>
	/// Replaces any previous pack with the prefab for the current city id and stretches it to fill
	/// the container. Placing it first among its siblings makes it draw behind them. Every item
	/// also gets the drop callback and the dish position.
	/// </summary>
	private void LoadIngredientsPack() {
		if (ingredients != null) { ingredients.Destroy(); ingredients = null; }
		GameObject itemContainer = Instantiate(Resources.Load<GameObject>("Prefabs/Game/Ingredients/Ingredients_" + ClientDataVo.userData.city.id));
		itemContainer.transform.SetParent(ingredientContainer);
		itemContainer.transform.SetAsFirstSibling();
		ingredients = AddComponent<IngredientsContainerUI>(itemContainer);
		ingredients.rectTransform.offsetMax = Vector2.zero;
		ingredients.rectTransform.offsetMin = Vector2.zero;
		ingredients.itemDraggedCallback = OnItemDragged;
		ingredients.dishPosition = doughDish.transform.position;
		// Recipe entries whose index is above the pack's ingredient count are hidden. With three
		// ingredients, entries 1 to 3 stay visible and entry 4 is hidden.
		for (int i = 0; i < recipeList.Count; i++) {
			if (recipeList [i].index > ingredients.ingredientsCount) recipeList [i].visible = false;
			else recipeList [i].visible = true;
		}
	}

	protected override void OnOpen()
	{
		base.OnOpen();
		PanelManager.OpenPanel (PanelTypes.PANEL_DOUGH);
		nextIngredient = PanCakeIngredients.MILK;
		ingredients.nextIngredient = nextIngredient;
		doughDish.fillValue = 0;
		doughDish.maxValue = ingredients.ingredientsCount;
		ingredients.RepositionItems();
		// The mix ends on the ingredient whose enum value equals the ingredient count, for example
		// value 3 when the pack holds three items.
		lastIngredient = (PanCakeIngredients)ingredients.ingredientsCount;
		TutorialManager.OnDoughPanelOpen (ingredients, doughDish, recipeContainer);
	}

	protected override void OnClose()
	{
		base.OnClose();

		PanelManager.ClosePanel (PanelTypes.PANEL_DOUGH);
	}

	/// <summary>
	/// Called by an ingredient item released near the dish. A wrong item only plays an error sound,
	/// and the expected ingredient stays the same.
	/// </summary>
	private void OnItemDragged(IngredientItemUI item )
	{
		if (item.type == nextIngredient) {
			item.visible = false;
			doughDish.fillValue ++;
			switch (item.type)
			{
			case PanCakeIngredients.MILK:
				AudioManager.PlaySound (SoundType.DOUGH_MIX_MILK);
				break;
			case PanCakeIngredients.FLOUR:
				AudioManager.PlaySound (SoundType.DOUGH_MIX_FLOUR);
				break;
			case PanCakeIngredients.EGG:
				AudioManager.PlaySound (SoundType.DOUGH_MIX_EGG);
				break;
			}
			if (nextIngredient == lastIngredient) {
				ClientDataVo.userData.dough += PanCakePrice.doughFill;
				// The charge scales with active pans: a city dough price of 5 with 2 active pans
				// charges 10.
				int price = ClientDataVo.userData.city.doughPrice  * ClientDataVo.userData.activePans;
				ClientDataVo.userData.cash -= price;
				EffectManager.instance.CreateFlyingValueEffect (price.ToString()+Locale.currency_sign, Color.red, 1, doughDish.transform.position, EffectManager.instance.cashLabelPosition);
				EffectManager.instance.CreateFlyingValueEffect (PanCakePrice.doughFill.ToString(), Color.green, 1, doughDish.transform.position, EffectManager.instance.doughBarPosition);
				_ingredientsCost += price;
				// The ClosePanel coroutine, started by name, waits one second before closing.
				StartCoroutine("ClosePanel");
				TutorialManager.OnDoughMixed ();
			}
			else {
				nextIngredient = (PanCakeIngredients)((int)nextIngredient + 1);
				ingredients.nextIngredient = nextIngredient;
			}
		}
		else {
			AudioManager.PlaySound (SoundType.INGREDIENTS_ERROR);
		}
	}

	public int ingredientsCost
	{
		get 
		{
			return _ingredientsCost;
		}
	}

	/// <summary>
	/// Clears the cost total and refreshes the component icons for a new game. The panel stays
	/// hidden until it is opened.
	/// </summary>
	public void ResetGame()
	{
		_ingredientsCost = 0;
		visible = false;
		componentsUI.UpdateImages ();
	}

	private System.Collections.IEnumerator ClosePanel()
	{
		yield return new WaitForSeconds (1);
		Close ();
	}

	public void GameInited()
	{
		LoadIngredientsPack ();
		componentsUI.InitCity ();
	}
}
