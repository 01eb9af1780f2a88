/*
 * Singleton audio service. Init adds one effects AudioSource and one MusicPlayer to this object,
 * restores their mute flags from saved prefs, and builds a fixed list of sound items from clips in
 * the AudioHolder. Callers play by SoundType, usually through the static PlaySound, which looks
 * the item up and sends music to a cross-fade and effects to one-shot playback. The mute setters
 * save to prefs at once, but the volume setters are not saved.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
	private static AudioManager _instance;

    private AudioHolder audioHolder;

    private AudioSource playingSfx;
    private MusicPlayer playingMusic;

    private List<AudioItem> soundList = new List<AudioItem>();
    public static List<AudioSource> sfxSources = new List<AudioSource>();

	public AudioManager ()
	{
		// The instance is recorded when Unity creates the component, so static calls find it even
		// before Init. Until Init runs, the sound list is empty and lookups return null.
		_instance = this;
	}

    /// <summary>
    /// Order matters: both players must exist before GetSoundPerfs sets their mute, and audioHolder
    /// must be set before LoadSounds reads clips.
    /// </summary>
    public void Init()
    {
        audioHolder = GetComponent<AudioHolder>();

        // create sfx player
        playingSfx = this.gameObject.AddComponent<AudioSource>();
        // For an AudioSource, priority 0 is highest and 256 lowest, so effects rank near the top.
        playingSfx.priority = 1;
        playingSfx.loop = false;

        // create music player
        playingMusic = this.gameObject.AddComponent<MusicPlayer>();
        playingMusic.Init();
        playingMusic.priority = 0;


        GetSoundPerfs();

        LoadSounds();
    }

    private void GetSoundPerfs()
    {
        bool musicMute = false;
        bool sfxMute = false;

        PrefsData.ReadBool(ref musicMute, "musicMute");
        PrefsData.ReadBool(ref sfxMute, "sfxMute");

        // The keys match those written by the musicMute and sfxMute setters.
        playingMusic.mute = musicMute;
        playingSfx.mute   = sfxMute;
    }

    private void LoadSounds()
    {
		// Only MENU_MUSIC is marked as music, so every other entry plays on the effects source.
		soundList.Add(new AudioItem(SoundType.BUTTON_CLICK, audioHolder.GetAudioClip("button-click")));
		soundList.Add(new AudioItem(SoundType.MENU_MUSIC, audioHolder.GetAudioClip("menu_music"), true));
		soundList.Add(new AudioItem(SoundType.CASH_INCREASE, audioHolder.GetAudioClip("cash-increase")));
		soundList.Add(new AudioItem(SoundType.CASH_DECREASE, audioHolder.GetAudioClip("cash-decrease")));
		soundList.Add(new AudioItem(SoundType.PAN_FILL, audioHolder.GetAudioClip("pancake-fill")));
		soundList.Add(new AudioItem(SoundType.PAN_FRY, audioHolder.GetAudioClip("pancake-fry"), false, 1f, true));
		soundList.Add(new AudioItem(SoundType.PANCAKE_ROTATE, audioHolder.GetAudioClip("pancake-rotate")));
		soundList.Add(new AudioItem(SoundType.PANCAKE_FALL, audioHolder.GetAudioClip("pancake-fall")));
		soundList.Add(new AudioItem(SoundType.LIGHT_SWITCH_ON, audioHolder.GetAudioClip("light_switch_on")));
		soundList.Add(new AudioItem(SoundType.ONE_HOUR_LEFT, audioHolder.GetAudioClip("one_hour")));
		soundList.Add(new AudioItem(SoundType.POWER_OFF, audioHolder.GetAudioClip("power-off")));
		soundList.Add(new AudioItem(SoundType.POWER_ON, audioHolder.GetAudioClip("power_on")));
		soundList.Add(new AudioItem(SoundType.DOUGH_MIX_EGG, audioHolder.GetAudioClip("mix-egg")));
		soundList.Add(new AudioItem(SoundType.DOUGH_MIX_MILK, audioHolder.GetAudioClip("mix-milk")));
		soundList.Add(new AudioItem(SoundType.DOUGH_MIX_FLOUR, audioHolder.GetAudioClip("mix-flour")));
		soundList.Add(new AudioItem(SoundType.ROACH_SMASH, audioHolder.GetAudioClip("roach_smash")));
        soundList.Add(new AudioItem(SoundType.DAY_ENDS, audioHolder.GetAudioClip("day-ends")));
        soundList.Add(new AudioItem(SoundType.INSPECTOR_INCREASE_VALUE, audioHolder.GetAudioClip("inspector-increase")));
        soundList.Add(new AudioItem(SoundType.INGREDIENTS_ERROR, audioHolder.GetAudioClip("ingredients-error")));
		soundList.Add(new AudioItem(SoundType.DAY_POPUP_DISSAPEAR, audioHolder.GetAudioClip("day-popup-dissapear")));
		soundList.Add(new AudioItem(SoundType.TUTORIAL_TOOLTIP, audioHolder.GetAudioClip("tutorial-tooltip")));
	}

    public static AudioManager instance
    {
        get {
            return _instance;
        }
    }

    /**
     * static方法播放声音
     */
	public static void PlaySound(SoundType type, bool stopPrev = false)
    {
		// Without an instance the request is silently ignored.
		if (_instance != null)
        {
            _instance.PlayAudio(type, stopPrev);
        }
    }

    /**
     * static方法
     */
    public static AudioItem GetAudioClip(SoundType type)
    {
        if (_instance != null)
        {
            return _instance.GetClip(type);
        }
        return null;
    }

    /**
     * 播放声音
     */
	public void PlayAudio(SoundType type, bool stopPrev = false)
    {
		// NONE plays nothing. MUSIC_FADE_OUT fades the music out by passing a null clip. Both are
		// handled before the lookup, so they need no list entry.
		if (type == SoundType.NONE)
			return;

		if (type == SoundType.MUSIC_FADE_OUT) {
			PlayMusic (null);
			return;
		}

        var clip = GetClip(type);
        if (clip == null)
            return;

		if (clip.isMusic)
        {
            PlayMusic(clip);
        }
		else
        {
            PlaySfx(clip, stopPrev);
        }
    }

    /**
     * 根据类型获取AudioClip
     */
    public AudioItem GetClip(SoundType type)
    {
        // Linear search, and if a type were listed twice the first entry would win.
        for (int i=0; i<soundList.Count; i++)
        {
            if (soundList[i].type == type)
            {
                return soundList[i];
            }
        }

        return null;
    }

    /**
     * 播放音效
     */
    private void PlaySfx(AudioItem clip, bool stopPrev = false)
    {
        // Stopping the shared source also cuts off one-shots that are still playing.
        if (stopPrev)
            playingSfx.Stop();

        // PlayOneShot lets effects overlap on the single source, scaled by the item's volume.
        playingSfx.PlayOneShot(clip.audioClip, clip.volume);
    }

    /**
     * 播放背景音乐
     */
    private void PlayMusic(AudioItem clip)
    {
        // A null clip keeps the current music volume for the fade-out.
        if (clip != null)
            playingMusic.volume = clip.volume;
        playingMusic.CrossFade(clip != null ? clip.audioClip : null, 1);
    }

    /**
     * 背景音乐是否静音
     */
    public bool musicMute
    {
        get
        {
            return playingMusic.mute;
        }
        set
        {
            playingMusic.mute = value;
            // The new state is written and saved at once, so GetSoundPerfs reads it back on the
            // next Init.
            PrefsData.Write(playingMusic.mute, "musicMute");
            PrefsData.Save();
        }
    }

    /**
     * 音效是否静音
     */
    public bool sfxMute
    {
        get
        {
            return playingSfx.mute;
        }
        set
        {
            playingSfx.mute = value;
            // Sources registered in the shared sfxSources list take the same mute state, but only
            // the playingSfx state is saved.
            for (int i=0; i<sfxSources.Count; i++)
            {
                sfxSources[i].mute = value;
            }
            PrefsData.Write(playingSfx.mute, "sfxMute");
            PrefsData.Save();
        }
    }

    /**
     * 背景音乐音量
     */
    public float musicVolume
    {
        get
        {
            return playingMusic.volume;
        }
        set
        {
            // This is not saved to prefs, and PlayMusic overwrites it with the next music item's
            // volume.
            playingMusic.volume = value;
        }
    }

    /**
     * 音效音量
     */
    public float sfxVolume
    {
        get
        {
            return playingSfx.volume;
        }
        set
        {
            // This affects only playingSfx, not the sources in sfxSources.
            playingSfx.volume = value;
        }
    }
}
