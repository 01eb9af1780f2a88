/*
 * Stores an indicator value capped at 1 and shows the sprite from the holder's array that matches
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InspectorIndicatorValue : ClipUI
{
    #region FIELDS
    private Sprite[] stateList;
    private Image stateImage;
    private float _value;
    #endregion FIELDS

    #region OVERRIDE_METHODS

    protected override void OnInit()
    {
        base.OnInit();

        stateImage = GetComponent<Image>();
        stateList = GetComponent<SpriteHolder>().spriteArray;

        // Starting at -1 makes the following assignment of 0 differ from the stored value, so the
        // first sprite is set.
        _value = -1;
        this.value = 0;
    }
    #endregion OVERRIDE_METHODS

    #region EVENTS
    #endregion EVENTS

    #region METHODS
    #endregion METHODS

    #region GETTERS_SETTERS
    public float value
    {
        get
        {
            return _value;
        }
        set
        {
            if (_value != value)
            {
                _value = value;

                if (_value > 1) _value = 1;

                if (stateList.Length > 0)
                {
                    // Scales the value over the array, e.g. 5 sprites and value 0.4 give index
                    // (int)1.6 = 1, and value 1 gives the last sprite.
                    int stateIndex = (int)((stateList.Length - 1) * _value);
                    stateImage.sprite = stateList[stateIndex];
                }
            }
        }
    }
    #endregion GETTERS_SETTERS
}
