/*
 * Turns every child into an ingredient item and records their starting positions. RepositionItems
 * hands those positions out again in mixed order each time it runs. The setters for the drop
 * callback, dish position and next ingredient copy their value to every item.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class IngredientsContainerUI : ClipUI
{
	private List<IngredientItemUI> ingredientItems = new List<IngredientItemUI>();
	private List<Vector3> positionList = new List<Vector3> ();

	protected override void OnInit()
	{
		base.OnInit();

		for (int i = 0; i < ingredientItems.Count; i++) {
			positionList.Add (ingredientItems [i].transform.position);
		}
		// Sorting with a comparer that returns -1, 0 or 1 at random mixes the positions. In
		// tutorial mode the comparer instead orders them from largest to smallest x.
		positionList.Sort (RandomCoordinates);
	}

	protected override ChildrenParseResult OnChildParse(Transform child, int index)
	{
		// Every child becomes an ingredient item, and the item list keeps the child order.
		ingredientItems.Add(AddComponent<IngredientItemUI>(child));
		return base.OnChildParse(child, index);
	}

	private int RandomCoordinates(Vector3 coord1, Vector3 coord2) {
		if (TutorialManager.isActive) {
			if (coord1.x > coord2.x) return -1;
			else if (coord1.x < coord2.x) return 1;
			else return 0;
		}
		return UnityEngine.Random.Range (-1, 2);
	}

	public void RepositionItems() {
		positionList.Sort (RandomCoordinates);
		// In tutorial mode egg takes the slot with the largest x, milk the next and flour the
		// third, giving the same layout each time. Other types keep their current position.
		if (TutorialManager.isActive) {
			for (int i = 0; i < positionList.Count; i++) {
				if (ingredientItems [i].type == PanCakeIngredients.EGG) ingredientItems [i].InitPosition = positionList [0];
				else if (ingredientItems [i].type == PanCakeIngredients.MILK) ingredientItems [i].InitPosition = positionList [1];
				else if (ingredientItems [i].type == PanCakeIngredients.FLOUR) ingredientItems [i].InitPosition = positionList [2];
			}
		}
		else {
			for (int i = 0; i < positionList.Count; i++) {
				ingredientItems [i].InitPosition = positionList [i];
			}
		}
	}

	public Action<IngredientItemUI> itemDraggedCallback
	{
		set
		{
			for (int i = 0; i < ingredientItems.Count; i++) {
				ingredientItems [i].itemDraggedCallback = value;
			}
		}
	}

	public Vector2 dishPosition
	{
		set
		{
			for (int i = 0; i < ingredientItems.Count; i++) {
				ingredientItems [i].dishPosition = value;
			}
		}
	}

	public PanCakeIngredients nextIngredient
	{
		set
		{
			for (int i = 0; i < ingredientItems.Count; i++) {
				ingredientItems [i].nextIngredient = value;
			}
		}
	}

	public int ingredientsCount
	{
		get
		{
			return ingredientItems.Count;
		}
	}
}
