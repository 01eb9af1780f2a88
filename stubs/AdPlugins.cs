// Stand-ins for the ad and analytics plugins (SA_Singleton, AndroidAdMobController,
// GoogleMobileAdBanner, AndroidGoogleAnalytics, TappxManagerUnity). No ad is shown and nothing is
// sent: each logs what it is asked and keeps the state that the game's branches read. An
// interstitial load waits for the host to answer it with AnswerLoad.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SA_Singleton<T> where T : SA_Singleton<T>, new()
{
    private static T _instance;

    static SA_Singleton()
    {
        EngineHost.reset += () => _instance = null;
    }

    public static T instance
    {
        get { return _instance ?? (_instance = new T()); }
    }
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
    public void Init(string adUnitId)
    {
        Debug.Log("AdMob Init " + adUnitId);
    }

    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        Debug.Log("AdMob CreateAdBanner " + anchor + " " + size);
        return new GoogleMobileAdBanner();
    }
}

public class GoogleMobileAdBanner
{
    public bool ShowOnLoad { get; set; } = true;
    public bool IsOnScreen { get; private set; }

    public void Show()
    {
        IsOnScreen = true;
    }

    public void Hide()
    {
        IsOnScreen = false;
    }
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    // What the game asked to send, one line each: "view NAME" or "event CATEGORY/ACTION/LABEL/VALUE".
    public readonly List<string> sent = new List<string>();
    public void StartTracking()
    {
        Debug.Log("Analytics StartTracking");
    }

    public void SetTrackerID(string trackerId)
    {
        Debug.Log("Analytics SetTrackerID " + trackerId);
    }

    public void SendView(string appScreen)
    {
        Record("view " + appScreen);
    }

    public void SendEvent(string category, string action, string label, long value)
    {
        Record("event " + category + "/" + action + "/" + label + "/" + value);
    }

    public void SendEvent(string category, string action, string label, string key, string value)
    {
        Record("event " + category + "/" + action + "/" + label + "/" + key + "/" + value);
    }

    private void Record(string line)
    {
        sent.Add(line);
        Debug.Log("Analytics " + line);
    }
}

// Set in the scene as a component, as the plugin is; instance is null without it.
public class TappxManagerUnity : MonoBehaviour
{
    public static TappxManagerUnity instance;
    public static Action<bool, string> bannerErrorCallback;
    public static Action<bool> bannerLoadedCallback;

    public bool isInterstitialLoaded { get; private set; }
    public int loads { get; private set; }
    public int shows { get; private set; }

    static TappxManagerUnity()
    {
        EngineHost.reset += () =>
        {
            instance = null;
            bannerErrorCallback = null;
            bannerLoadedCallback = null;
        };
    }

    void Awake()
    {
        instance = this;
    }

    public void loadInterstitial()
    {
        loads++;
        Debug.Log("Tappx loadInterstitial");
    }

    public void interstitialShow()
    {
        isInterstitialLoaded = false;
        shows++;
        Debug.Log("Tappx interstitialShow");
    }

    // The host's answer to the pending load.
    public void AnswerLoad(bool loaded)
    {
        isInterstitialLoaded = loaded;
        if (loaded)
        {
            bannerLoadedCallback?.Invoke(true);
        }
        else
        {
            bannerErrorCallback?.Invoke(true, "no fill");
        }
    }
}
