/*
 * Keeps an ordered list of ClipUI items parented under an object expected to carry a
 * GridLayoutGroup, which performs the actual arrangement. Each item is added only once and can be
 * removed with or without being destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GridUI : ClipUI
{
    private GridLayoutGroup grid;

    private List<ClipUI> itemList = new List<ClipUI>();

    protected override void OnInit()
    {
        base.OnInit();
        // A missing layout only logs a warning; the item list still works, but the children are
        // not arranged.
        grid = GetComponent<GridLayoutGroup>();
        if (grid == null)
        {
            Debug.LogWarning("Grid component being assigned, but GridLayoutGroup can not be found!");
            return;
        }
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        return base.OnChildParse(child, index);
    }

    public void AddItem(ClipUI item)
    {
        if (!itemList.Contains(item))
        {
            // SetParent places the item as the last child, so its layout position follows
            // insertion order.
            item.transform.SetParent(transform);
            itemList.Add(item);
        }
    }

    public void RmoveItem(ClipUI item, bool destroy = true)
    {
        // Remove returns false for items that are not in the list, so such items are left
        // untouched.
        if (itemList.Remove(item))
        {
            if (destroy)
            {
                item.Destroy();
            }
            else
            {
                // Detaching the item to the scene root keeps its object alive so it can be reused.
                item.transform.SetParent(null);
            }
        }
    }

    public void RmoveAt(int index, bool destroy = true)
    {
        RmoveItem(itemList[index], destroy);
    }

    public ClipUI GetItem(int index)
    {
        return itemList[index];
    }

    public void Clear()
    {
        // DetachChildren also unparents children that are not in itemList, and those children are
        // not destroyed.
        transform.DetachChildren();
        ClipUI item = null;
        while (itemList.Count > 0)
        {
            item = itemList[0];
            itemList.RemoveAt(0);
            item.Destroy();
        }
    }

    /// <summary>
    /// if parent has a gridLayout group, ChildCount will = item.Count, else ChildCount may be not equals to item.count
    /// </summary>
    public int Count
    {
        get { return itemList.Count; }
    }
}
