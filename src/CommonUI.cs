/*
 * Gives static access to the shop panel, an AdMob banner and Tappx interstitial loading. During
 * child parsing it wires up the shop panel, tutorial and alert templates. On init it registers the
 * Tappx callbacks and creates a bottom banner that stays hidden on load, and on start it tries to
 * load an interstitial. The static methods use fields set by the component instance, so they do
 * nothing until that instance has parsed and initialized.
 */
using UnityEngine;

public class CommonUI : ClipUI {

    private static ShopPanelUI shopPanelUI = null;
    private static GoogleMobileAdBanner banner;
    /// <summary>
    /// Blocks a second interstitial request while one is pending. Both Tappx callbacks clear it.
    /// </summary>
    private static bool loadingInterstitial = false;
    private static bool _allowFullScreenBannerLoad;

	public CommonUI () {

	}

    protected override void OnInit() {
        base.OnInit();
        visible = true;
        // These are static assignments, so a later CommonUI instance replaces them.
        TappxManagerUnity.bannerErrorCallback = OnTappxFailed;
        TappxManagerUnity.bannerLoadedCallback = OnTappxLoaded;
        banner = AndroidAdMobController.instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);
        // The banner stays hidden until ShowBanner is called.
        banner.ShowOnLoad = false;
    }

    protected override void OnStart() {
        base.OnStart();
        if (TappxManagerUnity.instance != null)
            LoadTappxInterstitial();
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index) {
        switch (child.name) {
            case "ShopPanel":
                shopPanelUI = ClipUI.AddComponent<ShopPanelUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "Tutorial":
                ClipUI.AddComponent<TutorialUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "Alert2Button":
                Alert.alert2ButtonUI = child;
                return ChildrenParseResult.CONTINUE;
            case "Alert1Button":
                Alert.alert1ButtonUI = child;
                return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

	#region static

    public static void ShowShop(System.Action closeCallback = null) {
        if (shopPanelUI != null) {
            shopPanelUI.closePanelCallback = closeCallback;
            shopPanelUI.Open();
        }
    }

    public static void ShowBanner() {
        if (banner != null)
            banner.Show();
    }

    public static void HideBanner() {
        if (banner != null)
            banner.Hide();
    }

    /// <summary>
    /// A failed load clears the pending flag and retries at once through the same gate. Retries
    /// therefore go on only while every condition in LoadTappxInterstitial still holds.
    /// </summary>
    static void OnTappxFailed(bool isInterstitial, string error) {
        loadingInterstitial = false;
        LoadTappxInterstitial();
    }

    static void OnTappxLoaded(bool isInterstitial) {
        loadingInterstitial = false;
    }

    private static void LoadTappxInterstitial() {
        // Loads only when all of these hold: no tutorial is running, a Tappx instance exists, no
        // interstitial is already loaded, full-screen loading is allowed, no load is pending and
        // the user data allows Tappx.
        if (!TutorialManager.isActive && TappxManagerUnity.instance != null && !TappxManagerUnity.instance.isInterstitialLoaded && allowFullScreenBannerLoad && !loadingInterstitial && ClientDataVo.userData.isTappxAllow) {
            loadingInterstitial = true;
            TappxManagerUnity.instance.loadInterstitial();
        }
    }

	#endregion

	#region getters & setters
	public static void HideShop () {
		if (shopPanelUI != null)
			shopPanelUI.Close ();
	}

    public static void ShowTappxBanner() {
        // Shows an interstitial only if one is already loaded. It never starts a load on its own
        // when nothing is loaded.
        if (TappxManagerUnity.instance != null && TappxManagerUnity.instance.isInterstitialLoaded) {
            if (ClientDataVo.userData.isTappxAllow) {
                TappxManagerUnity.instance.interstitialShow();
                ClientDataVo.userData.SaveNextTappxDate (false);
            }
            else
                LoadTappxInterstitial();
        }
    }

    public static bool allowFullScreenBannerLoad {
        get { return _allowFullScreenBannerLoad; }
        // Any assignment, true or false, also calls the loader, so switching this on starts
        // loading right away.
        set {
            _allowFullScreenBannerLoad = value;
            LoadTappxInterstitial();
        }
    }

	#endregion
}
