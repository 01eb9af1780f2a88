/*
 * Looks up an AudioClip in the array by exact name, returning the first match or null.
 */
using UnityEngine;

public class AudioHolder : MonoBehaviour
{
    public AudioClip[] audioArray;

    public AudioClip GetAudioClip(string name)
    {
        for (int i = 0; i < audioArray.Length; i++)
        {
            if (audioArray[i].name == name)
            {
                return audioArray[i];
            }
        }
        return null;
    }
}
