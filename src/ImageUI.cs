/*
 * Wraps an Image and an optional CanvasGroup found on the same object at init, and exposes color,
 * alpha, sprite and raycast blocking, falling back to defaults when either component is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageUI : ClipUI
{
    public Image image;

    public bool ignoreClick;
    public CanvasGroup group;

    /// <summary>
    /// The components are looked up only once, so an Image added later leaves image null.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        image = GetComponent<Image>();
        group = GetComponent<CanvasGroup>();
    }

    public Color color
    {
        get
        {
            if (image == null)
            {
                return Color.white;
            }
            return image.color;
        }
        set
        {
            if (image != null)
            {
                image.color = value;
            }
        }
    }

    public float alpha
    {
        get
        {
            if (image == null)
            {
                return 1;
            }
            return image.color.a;
        }
        // Copies the color, changes only its alpha and writes it back, because Color is a value
        // type and image.color returns a copy.
        set
        {
            if (image != null)
            {
                Color c = image.color;
                c.a = value;
                image.color = c;
            }
        }
    }

    public Sprite sprite
    {
        get
        {
            if (image == null)
            {
                return null;
            }
            return image.sprite;
        }
        set
        {
            if (image != null)
            {
                image.sprite = value;
            }
        }
    }

    /// <summary>
    /// Without a CanvasGroup, reading returns false and writes are ignored.
    /// </summary>
    public bool blockRayCast
    {
        get
        {
            if(group != null)
            {
                return group.blocksRaycasts;
            }
            return false;
        }

        set
        {
            if(group != null)
            {
                group.blocksRaycasts = value;
            }
        }
    }

    public void SetNativeSize()
    {
        if (image != null)
        {
            image.SetNativeSize();
        }
    }
}
