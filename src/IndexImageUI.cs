/*
 * Image that reads its index at init from its GameObject name, as the second underscore-separated
 * part: Icon_3 gives 3.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class IndexImageUI : ImageUI
{
    private int _index;

    protected override void OnInit()
    {
        base.OnInit();
        _index = int.Parse(name.Split('_')[1]);
    }

    public int index
    {
        get { return _index; }
    }
}
