/*
 * Shows one of several indexed child images at a time, chosen by the index property, and applies
 * color to whichever image is showing. Children are collected as IndexImageUI during parsing and
 * kept in parse order. On init the index starts at the first parsed child's index. With no
 * children it stays 0 and nothing is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 可选状态下显示不同图片
/// </summary>
public class SelectableImageUI : ClipUI
{
    private int _index;
    private IndexImageUI visibleImage;
    private List<IndexImageUI> imageList = new List<IndexImageUI>();

    protected override void OnInit()
    {
        base.OnInit();
        if (imageList.Count > 0)
        {
            _index = imageList[0].index;
        }
        SelectImage();
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        imageList.Add(AddComponent<IndexImageUI>(child));
        return ChildrenParseResult.CONTINUE;
    }

    public Color color
    {
        // Until some image has been shown, color reads as white and writes are dropped.
        get { return visibleImage == null ? Color.white : visibleImage.color; }
        set { if (visibleImage != null) visibleImage.color = value; }
    }

    /// <summary>
    /// An index with no matching image hides them all, and visibleImage keeps its previous image.
    /// </summary>
    private void SelectImage()
    {
        for (int i = 0; i < imageList.Count; i++)
        {
            if (imageList[i].index == index)
            {
                visibleImage = imageList[i];
                imageList[i].visible = true;
            }
            else
            {
                imageList[i].visible = false;
            }
        }
    }

    public int index
    {
        get { return _index; }
        set
        {
            // Setting the same index again does nothing, so images are chosen again only on a
            // change.
            if (_index != value)
            {
                _index = value;
                SelectImage();
            }
        }
    }
}
