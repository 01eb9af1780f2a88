/*
 * A draggable ingredient that remembers its start position, parent and sibling slot. Held within
 * 250 units of the dish, it tints green if it is the expected ingredient and red otherwise.
 * Dropped there, it reports itself through itemDraggedCallback. After every drop it returns to its
 * start, and its type comes from the object's name.
 */
using UnityEngine;
using System;

public class IngredientItemUI : DraggableClipUI
{
	private PanCakeIngredients _type;
	private Vector3 initPosition;
	private Transform defParent;
	private int siblingIndex{ get; set; }
	private ImageUI image;
	public Action<IngredientItemUI> itemDraggedCallback;
	public Vector2 dishPosition;
	public PanCakeIngredients nextIngredient;

	/// <summary>
	/// Colours are written as byte values over 255: light red for a wrong item, green for the right
	/// one.
	/// </summary>
	private Color wrongItemColor = new Color(255.0f/255.0f, 128.0f/255.0f, 128.0f/255.0f);
	private Color rightItemColor = new Color(0.0f/255.0f, 213.0f/255.0f, 0.0f/255.0f);

	protected override void OnInit()
	{
		base.OnInit();
		initPosition = transform.position;
		siblingIndex = transform.GetSiblingIndex();
		defParent = transform.parent;
		// Names other than the four listed leave the type at the enum's default value.
		switch (name)
		{
		case "Egg":
			_type = PanCakeIngredients.EGG;
			break;
		case "Flour":
			_type = PanCakeIngredients.FLOUR;
			break;
		case "Milk":
			_type = PanCakeIngredients.MILK;
			break;
		case "Cream":
			_type = PanCakeIngredients.CREAM;
			break;
		}
		image = AddComponent<ImageUI> (gameObject);
	}

	public PanCakeIngredients type
	{
		get
		{
			return _type;
		}
	}

	protected override void OnBeginDrag ()
	{
		base.OnBeginDrag ();
		// Moving the item three levels up lets it draw over the surrounding panels while dragged,
		// and SetAsLastSibling puts it on top.
		transform.SetParent (transform.parent.parent.parent);
		transform.SetAsLastSibling ();
	}

	protected override void OnDrag ()
	{
		base.OnDrag ();
		Vector3 newPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		newPos.z = 0;
		this.transform.position = newPos;
		if (Vector2.Distance ((Vector2)this.transform.position, dishPosition) <= 250.0f) {
			if (nextIngredient == _type) image.color = rightItemColor;
			else image.color = wrongItemColor;
		}
		else image.color = Color.white;
	}

	protected override void OnEndDrag ()
	{
		base.OnEndDrag ();

		// The callback runs before the item is put back. The handler can therefore hide it, and
		// its place is still restored.
		if (Vector2.Distance ((Vector2)this.transform.position, dishPosition) <= 250.0f && itemDraggedCallback != null) itemDraggedCallback.Invoke (this);
		image.color = Color.white;
		this.transform.position = initPosition;
		transform.SetParent (defParent);
		transform.SetSiblingIndex (siblingIndex);
	}

	public Vector3 InitPosition
	{
		get
		{
			return initPosition;
		}
		// Setting this moves the item and makes it visible again, undoing the hiding done after a
		// correct drop.
		set
		{
			initPosition = value;
			this.transform.position = initPosition;
			visible = true;
		}
	}
}
