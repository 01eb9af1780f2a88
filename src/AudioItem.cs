/*
 * Read-only description of one sound: its SoundType, clip, volume and flags, all fixed at
 * construction. AudioManager looks items up by type, sends those with isMusic set to the music
 * player and plays the rest on the effects source.
 */
using UnityEngine;

public class AudioItem
{
    private AudioClip _audioClip;
    private SoundType _type;
    private float _volume;

    private bool _isMusic;
    private bool _loop;

    /// <summary>
    /// Defaults give an effect at full volume 1 with no looping.
    /// </summary>
    public AudioItem(SoundType type, AudioClip audioClip, bool isMusic=false, float volume=1, bool loop=false)
    {
        _type = type;
        _loop = loop;
        _isMusic = isMusic;
        _volume = volume;
        _audioClip = audioClip;
    }

    public AudioClip audioClip{
        get {
            return _audioClip;
        }
    }

    public SoundType type {
        get {
            return _type;
        }
    }

    public bool isMusic
    {
        get
        {
            return _isMusic;
        }
    }

    public bool loop
    {
        get
        {
            return _loop;
        }
    }

    public float volume
    {
        get
        {
            return _volume;
        }
    }
}
