using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MiniJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game behind the hidden game data: the stand-in scene, the test's own game data as
// LodatGameData would leave it, then what Main.OnAwake does after that load, and Main's Init.
// Also the host's clicks, drags, keys and frames, as small calls.
public static class Harness
{
    public const float Frame = 0.05f;
    public static Main main;
    private static string prefsPath;

    public static Main Start(bool tutorialDone = true, bool keepPrefs = false)
    {
        Fresh(keepPrefs);
        if (tutorialDone && !keepPrefs)
        {
            PlayerPrefs.SetString("activeTutorial", "False");
        }
        EngineHost.SetClipLength("FryingPan", 0);
        EngineHost.SetClipLength("StartFirePan", 0);
        EngineHost.SetClipLength("Roach_run", 0);
        EngineHost.SetClipLength("DayPopup", 2);
        for (int i = 1; i <= 9; i++)
        {
            EngineHost.SetClipLength("RoachDirection_" + i, 5);
        }
        Scene.Build(Path.Combine(AppContext.BaseDirectory, "scene.txt"));

        // Unity's part: the Main component on the scene's root object. Its Awake stops at the
        // hidden game data, and the run goes on behind that load.
        GameObject root = EngineHost.Find("Main");
        main = root.AddComponent<Main>();
        LoadGameData("gameData.json");
        DG.Tweening.DOTween.Init();
        root.AddComponent<AudioManager>().Init();
        Locale.Init(Resources.Load<TextAsset>("locale"));
        ClientDataVo.initGameUICallback = MainAction("DestroyUI");
        ClientDataVo.initUsetInterfaceCallback = MainAction("DestroyGame");
        EngineHost.log.Clear();
        main.Init();
        Step();
        return main;
    }

    // The game data and the user loaded from prefs, without the scene, in city 1; with keepPrefs
    // the prefs are read back from their file, as at the next start.
    public static UserDataVo Data(bool keepPrefs = false)
    {
        Fresh(keepPrefs);
        LoadGameData("gameData.json");
        ClientDataVo.userData.city = ClientDataVo.gameData.cityList[0];
        return ClientDataVo.userData;
    }

    private static void Fresh(bool keepPrefs)
    {
        EngineHost.Reset();
        EngineHost.echoLog = false;
        ResetStatics();
        if (!keepPrefs)
        {
            prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
        }
        PlayerPrefs.path = prefsPath;
    }

    // What LodatGameData does once the data is decrypted.
    public static void LoadGameData(string file)
    {
        string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", file));
        var json = Json.Deserialize(text) as Dictionary<string, object>;
        ClientDataVo.gameData = new GameDataVo(json["gameData"] as Dictionary<string, object>);
        ClientDataVo.userData.LoadCachedUserData(ClientDataVo.gameData);
    }

    private static Action MainAction(string name)
    {
        return (Action)Delegate.CreateDelegate(typeof(Action), main, typeof(Main).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance));
    }

    // The game keeps some state in statics, as one Unity run would; a new start clears it.
    private static void ResetStatics()
    {
        ClientDataVo.userData = new UserDataVo();
        ClientDataVo.gameData = null;
        TutorialManager.tutorialUI = null;
        EffectManager.instance = null;
        AudioManager.sfxSources.Clear();
        TimeStampManager.Clear();
        SetStatic(typeof(TimeStampManager), "_paused", false);
        GetStatic<List<PanelTypes>>(typeof(PanelManager), "openedPanels").Clear();
        GetStatic<List<Action>>(typeof(Locale), "languageCallbacks").Clear();
        SetStatic(typeof(Locale), "_currentLang", Language.ENGLISH);
        SetStatic(typeof(CommonUI), "loadingInterstitial", false);
        SetStatic(typeof(CommonUI), "_allowFullScreenBannerLoad", false);
    }

    public static T GetStatic<T>(Type type, string field)
    {
        return (T)type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    public static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
    }

    public static T Field<T>(object target, string field)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo info = t.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if (info != null)
            {
                return (T)info.GetValue(target);
            }
        }
        throw new ArgumentException(field);
    }

    public static GameObject Find(string path)
    {
        GameObject go = EngineHost.Find(path);
        Assert.True(go != null, "no object " + path);
        return go;
    }

    public static T Get<T>(string path)
    {
        return Find(path).GetComponent<T>();
    }

    public static bool Shown(string path)
    {
        return Find(path).activeInHierarchy;
    }

    public static string Text(string path)
    {
        return Get<Text>(path).text;
    }

    // A button is clicked on its "Button" child where it has one, else on itself.
    public static void Click(string path)
    {
        GameObject go = EngineHost.Find(path + "/Button") ?? Find(path);
        Assert.True(EngineHost.Click(go), "nothing takes a click on " + path);
        Step();
    }

    public static void Drag(string path, Vector3 from, Vector3 to)
    {
        Assert.True(EngineHost.Drag(Find(path), from, to), "nothing takes a drag on " + path);
        Step();
    }

    public static void Key(KeyCode key)
    {
        EngineHost.PressKey(key);
        Step();
    }

    public static void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineHost.Step(Frame);
        }
    }

    public static void Run(float seconds)
    {
        EngineHost.Run(seconds, Frame);
    }

    // From the start menu to a running day: Play, the city (by the stepper), its Play, Start, the
    // event popups closed and the day popup's clip played out.
    public static void StartDay(int city = 1)
    {
        Click("Main/UserInterface/EnterGamePanel/PlayBtn");
        for (int i = 1; i < city; i++)
        {
            Click("Main/UserInterface/CitySelectPanel/CitySelector/Stepper/UpBtn");
        }
        Click("Main/UserInterface/CitySelectPanel/PlayBtn");
        Click("Main/Game/NewGamePanel/StartBtn");
        while (Shown("Main/Game/DayEvent/WarningPopup"))
        {
            Click("Main/Game/DayEvent/WarningPopup/CloseButton");
        }
        Run(2.05f);
    }

    public static List<string> Exceptions
    {
        get { return EngineHost.log.Where(l => l.StartsWith("Exception")).ToList(); }
    }

    public static List<string> Analytics
    {
        get { return AndroidGoogleAnalytics.instance.sent; }
    }
}

// Reads the stand-in scene file: indented object names with their engine components, and the
// prefabs that Resources.Load finds.
public static class Scene
{
    private static readonly Dictionary<string, Type> types = typeof(Main).Assembly.GetTypes()
        .Where(t => typeof(Component).IsAssignableFrom(t)).ToDictionary(t => t.Name);

    public static void Build(string file)
    {
        List<GameObject> parents = new List<GameObject>();
        foreach (string raw in File.ReadAllLines(file))
        {
            if (raw.Trim().Length == 0 || raw.StartsWith("#"))
            {
                continue;
            }
            int depth = (raw.Length - raw.TrimStart().Length) / 2;
            string[] parts = raw.Trim().Split(' ');
            string prefab = parts[0].StartsWith("@") ? parts[0].Substring(1) : null;
            GameObject go = new GameObject(prefab != null ? prefab.Split('/').Last() : parts[0]);
            parents.RemoveRange(depth, parents.Count - depth);
            if (depth > 0)
            {
                go.transform.SetParent(parents[depth - 1].transform, false);
            }
            parents.Add(go);
            foreach (string part in parts.Skip(1))
            {
                AddComponent(go, part);
            }
            if (prefab != null)
            {
                EngineHost.RegisterAsset(prefab, go);
            }
        }
    }

    private static void AddComponent(GameObject go, string part)
    {
        string[] nameValue = part.Split('=', '*');
        string value = nameValue.Length > 1 ? nameValue[1] : null;
        switch (nameValue[0])
        {
            case "pos":
                string[] xy = value.Split(',');
                go.transform.localPosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
                return;
            case "SpriteHolder":
                go.AddComponent<SpriteHolder>().spriteArray = Names(part, value).Select(n => new Sprite { name = n }).ToArray();
                return;
            case "AudioHolder":
                go.AddComponent<AudioHolder>().audioArray = Names(part, value).Select(n => new AudioClip { name = n }).ToArray();
                return;
            case "off":
                go.SetActive(false);
                return;
            case "Animator":
                go.AddComponent<Animator>().defaultState = value;
                return;
            case "Toggle":
                go.AddComponent<Toggle>().group = value == null ? null : go.transform.parent.GetComponent<ToggleGroup>();
                return;
        }
        go.AddComponent(types[nameValue[0]]);
    }

    // "a,b,c" names blank assets; "*n" makes n of them.
    private static IEnumerable<string> Names(string part, string value)
    {
        return part.Contains('*') ? Enumerable.Range(0, int.Parse(value)).Select(i => i.ToString()) : value.Split(',');
    }
}
