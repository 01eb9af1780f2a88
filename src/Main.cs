/*
 * Root UI that boots the app: it starts ad and analytics services, loads game data, tweening,
 * audio and the locale, then builds its children. After that it swaps between the game screen and
 * the user interface through callbacks stored on ClientDataVo, showing the enter panel at start
 * and the city select panel when a game is left.
 */
using UnityEngine;

public class Main : ClipUI
{
    GameUI gameUI;
    UserInterface userInterface;
    AudioManager audioManager;

    protected override void OnAwake()
    {
        base.OnAwake();

        SA_Singleton<AndroidAdMobController>.instance.Init("ADMOB_AD_UNIT_ID_PLACEHOLDER");

        SA_Singleton<AndroidGoogleAnalytics>.instance.StartTracking();
        SA_Singleton<AndroidGoogleAnalytics>.instance.SetTrackerID("ANALYTICS_TRACKER_ID_PLACEHOLDER");

        ClientDataVo.LodatGameData();

        DG.Tweening.DOTween.Init();

        audioManager = gameObject.AddComponent<AudioManager>();
        audioManager.Init();


        // The locale is loaded from the "locale" text asset in Resources before Init, so UI text
        // can be filled.
        Locale.Init(Resources.Load<TextAsset>("locale"));

        ClientDataVo.initGameUICallback = DestroyUI;
        ClientDataVo.initUsetInterfaceCallback = DestroyGame;

        // Init runs only after services and data are ready; OnInit relies on gameUI and
        // userInterface, which OnChildParse assigns.
        Init();
    }

    protected override void OnInit()
    {
        base.OnInit();
        gameUI.Close();
        userInterface.Open();

        userInterface.OpenEnterPanel();

        SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("App Start");
    }

    protected override void OnDestroy()
    {
        // Timestamp tracking is cleared before the base teardown runs.
        TimeStampManager.Clear();
        base.OnDestroy();
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        switch (child.name)
        {
            case "Game":
                gameUI = ClipUI.AddComponent<GameUI>(child);
                break;

            case "UserInterface":
                userInterface = ClipUI.AddComponent<UserInterface>(child);
                break;
            case "CommonUI":
                // No reference is kept; CommonUI is only attached.
                ClipUI.AddComponent<CommonUI>(child);
                break;

            default:
                return base.OnChildParse(child, index);
        }
        return ChildrenParseResult.CONTINUE;
    }

    private void OnApplicationPause(bool paused)
    {
        TimeStampManager.OnApplicationPause(paused);
    }

    void DestroyUI()
    {

        userInterface.Close();
        gameUI.Open();
    }

    void DestroyGame()
    {
        gameUI.Close();
        userInterface.Open();
        userInterface.OpenCitySelectPanel();
    }
}
