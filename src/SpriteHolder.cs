/*
 * Holds a sprite array set in the inspector and finds a sprite by exact name with a linear search.
 */
using UnityEngine;

public class SpriteHolder : MonoBehaviour
{
    public Sprite[] spriteArray;

    /// <summary>
    /// 通过精灵的名称返回精灵
    /// </summary>
    /// <param name="name">精灵名称</param>
    public Sprite GetSprite(string name)
    {
        // When names repeat, the first match wins; no match returns null.
        for (int i = 0; i < spriteArray.Length; i++)
        {
            if (spriteArray[i].name == name)
            {
                return spriteArray[i];
            }
        }
        return null;
    }
}
