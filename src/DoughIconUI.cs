/*
 * Button that runs the base click handling, then logs each click.
 */
using UnityEngine;

public class DoughIconUI : ButtonUI
{
    public DoughIconUI()
    {
    }

    protected override void OnButtonClick()
    {
        base.OnButtonClick();
        Debug.Log("Dough button click");
    }
}
