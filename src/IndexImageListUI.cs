/*
 * Keeps a set of child images, each tagged with an integer index, and shows only the one that is
 * asked for. During child parsing every child is wrapped as an IndexImageUI. On init the list is
 * sorted by index and the lowest index is shown, so at least one child must exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 包含有index信息的图片列表
/// </summary>
public class IndexImageListUI : ClipUI
{
    protected IndexImageUI currentImage;
    protected List<IndexImageUI> imageList = new List<IndexImageUI>();
    protected override void OnInit()
    {
        base.OnInit();
        imageList.Sort(SortByIndex);
        Show(imageList[0].index);
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        // Every child is taken as an image, whatever its name, and its index comes from that name.
        imageList.Add(AddComponent<IndexImageUI>(child));
        return ChildrenParseResult.CONTINUE;
    }

    private int SortByIndex(IndexImageUI item1, IndexImageUI item2)
    {
        if (item1.index > item2.index)
        {
            return 1;
        }
        else if (item1.index < item2.index)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Hides every image whose index differs from the one given. An unknown index hides them all
    /// and leaves currentImage unchanged. If indices repeat, all matching images show and
    /// currentImage is the last of them.
    /// </summary>
    public void Show(int index)
    {
        for (int i = 0; i < imageList.Count; i++)
        {
            if(imageList[i].index == index)
            {
                currentImage = imageList[i];
                imageList[i].visible = true;
            }
            else
            {
                imageList[i].visible = false;
            }
        }
    }

    public int totalImages
    {
        get { return imageList.Count; }
    }
}
