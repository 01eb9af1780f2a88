using UnityEngine;
using DG.Tweening;

/// <summary>
/// Music component added by AudioManager. Two sources take turns so that CrossFade can fade the
/// old clip out while the new one fades in.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    private AudioSource[] sources;
    private int current;
    private Tweener fadeIn;
    private Tweener fadeOut;
    private float _volume = 1f;
    private bool _mute;
    private int _priority;

    public void Init()
    {
        sources = new AudioSource[] { gameObject.AddComponent<AudioSource>(), gameObject.AddComponent<AudioSource>() };
        for (int i = 0; i < sources.Length; i++)
        {
            sources[i].loop = true;
            sources[i].volume = 0;
        }
    }

    /// <summary>
    /// Fades the playing clip out and the given one in over duration seconds; a null clip only
    /// fades out.
    /// </summary>
    public void CrossFade(AudioClip clip, float duration)
    {
        if (fadeIn != null) fadeIn.Kill();
        if (fadeOut != null) fadeOut.Kill();
        AudioSource oldSource = sources[current];
        fadeOut = DOTween.To(() => oldSource.volume, x => oldSource.volume = x, 0, duration).OnComplete(oldSource.Stop);
        if (clip != null)
        {
            current = 1 - current;
            AudioSource newSource = sources[current];
            newSource.clip = clip;
            newSource.volume = 0;
            newSource.Play();
            fadeIn = DOTween.To(() => newSource.volume, x => newSource.volume = x, _volume, duration);
        }
    }

    public float volume
    {
        get { return _volume; }
        set
        {
            _volume = value;
            if (fadeIn != null) fadeIn.Kill();
            if (sources[current].isPlaying) sources[current].volume = value;
        }
    }

    public bool mute
    {
        get { return _mute; }
        set
        {
            _mute = value;
            for (int i = 0; i < sources.Length; i++) sources[i].mute = value;
        }
    }

    public int priority
    {
        get { return _priority; }
        set
        {
            _priority = value;
            for (int i = 0; i < sources.Length; i++) sources[i].priority = value;
        }
    }
}
