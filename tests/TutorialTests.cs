/*
 * Drives the first-start tutorial through the UI with clicks, drags and key presses. After each
 * step it checks the overlay, tip, lock, hand clip and reachable controls that the tutorial layer
 * shows. Expect advances frames until TutorialManager reaches a step, then inspects the hierarchy
 * under T, including the controls shown in InteractiveContainer. Other tests call step handlers
 * out of turn, open the start menu mid-tutorial and corrupt the saved tutorial flag.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

public class TutorialTests
{
    /// <summary>
    /// Full hierarchy paths for Find: Box holds the controls reachable in a step, and Ok is the
    /// tooltip's confirm button.
    /// </summary>
    private const string T = "Main/CommonUI/Tutorial/";
    private const string Box = T + "InteractiveContainer/";
    private const string Ok = T + "Tooltip/OkButton";

    // A first start is guided step by step to the first purchase, which keeps it done.
    [Fact]
    public void FirstStartIsGuidedToTheFirstPurchaseAndKeptAsDone()
    {
        Start(tutorialDone: false);
        Click("Main/UserInterface/EnterGamePanel/PlayBtn");
        Expect(TutorialStep.GAME_ENTER, null, 0, false, false, null, "PlayBtn");
        Assert.True(Get<ButtonUI>(Box + "PlayBtn").highLight);
        // From here on, steps are driven by clicking the objects under Box.
        Click(Box + "PlayBtn");
        // The city panel's Play opens neither the new-game panel nor the day popup during the
        // tutorial; the next step is WORK_TIME.
        Assert.False(Shown("Main/Game/NewGamePanel") || Shown("Main/Game/DayPopup"));
        Expect(TutorialStep.WORK_TIME, "FadeTime", 1, true, true, null, "Pan_1");
        Click(Ok);
        Expect(TutorialStep.PAN_FILL, "FadePan", 2, false, false, "TapAnimation", "Pan_1");
        Click(Box + "Pan_1");
        // PAN_ROTATE has no tip and a locked screen; Expect then waits for PAN_ROTATE_POPUP, which
        // is reached without further input, and PAN_SERVE behaves the same.
        Expect(TutorialStep.PAN_ROTATE, "FadePan", 0, false, true, null, "Pan_1");
        Expect(TutorialStep.PAN_ROTATE_POPUP, "FadePan", 3, false, false, "TapAnimation", "Pan_1");
        Click(Box + "Pan_1");
        Expect(TutorialStep.PAN_SERVE, "FadePan", 0, false, true, null, "Pan_1");
        Expect(TutorialStep.PAN_SERVE_POPUP, "FadeSwipe", 4, false, false, "SwipeAnimation", "Pan_1");
        // A drag from x -300 to the origin is the serve swipe.
        Drag(Box + "Pan_1/PanCake", new Vector3(-300, 0, 0), new Vector3(0, 0, 0));
        Expect(TutorialStep.DOUGH_OPEN, "FadeDough", 5, false, false, "DoughBarTapAnimation", "DoughBar");
        Click(Box + "DoughBar");
        Expect(TutorialStep.DOUGH_INGREDIENTS_POPUP, "FadeIngredients", 6, true, false, null, "RecipeContainer");
        Click(Ok);
        Expect(TutorialStep.DOUGH_MIXING, "FadeAlpha", 0, false, false, "MilkSwipeAnim", "DoughDish", "Ingredients_1(Clone)");
        foreach (string item in new[] { "Milk", "Flour", "Egg" })
        {
            string path = Box + "Ingredients_1(Clone)/" + item;
            // Each ingredient is dragged from where it currently is to (0, 300, 0); after all
            // three, Expect waits for DOUGH_COMPLETE.
            Drag(path, Find(path).transform.position, new Vector3(0, 300, 0));
        }
        Expect(TutorialStep.DOUGH_COMPLETE, "FadeDark", 7, true, false, null);
        Click(Ok);
        Expect(TutorialStep.BUY_PAN_OPEN_SHOP, null, 0, false, false, null);
        // Escape during the tutorial does not open the pause panel.
        Key(KeyCode.Escape);
        Assert.False(Shown("Main/Game/PausePanel"));

        // With cash set to 40 the day is run to its end; confirming the stats panel leaves 100
        // cash, and then the shop prompt appears.
        ClientDataVo.userData.cash = 40;
        EngineHost.Run(GameUI.dayDuration, 0.5f);
        Click("Main/Game/StatsPanel/OkBtn");
        Assert.Equal(100, ClientDataVo.userData.cash);
        Expect(TutorialStep.BUY_PAN_OPEN_SHOP_POPUP, "FadeShop", 8, false, false, null, "ShopBtn");
        Click(Box + "ShopBtn");
        Expect(TutorialStep.BUY_PAN_SHOP_OPENED, "FadeAlpha", 0, false, false, null, "BuyBtn");
        // Buying the pan raises activePans to 2 and saves activeTutorial as "False" before the
        // last tip is confirmed.
        Click(Box + "BuyBtn");
        Assert.Equal(2, ClientDataVo.userData.activePans);
        Assert.Equal("False", PlayerPrefs.GetString("activeTutorial"));
        Expect(TutorialStep.BUY_PAN_SHOP_OPENED_POPUP, "FadeDark", 9, true, false, null);
        Click(Ok);
        Assert.False(Shown("Main/CommonUI/Tutorial") || TutorialManager.isActive);
        Assert.Empty(Exceptions);

        // Restarting with the saved prefs skips the tutorial: the city panel's Play opens the
        // new-game panel directly.
        Start(tutorialDone: false, keepPrefs: true);
        Click("Main/UserInterface/EnterGamePanel/PlayBtn");
        Click("Main/UserInterface/CitySelectPanel/PlayBtn");
        Assert.True(Shown("Main/Game/NewGamePanel"));
        Assert.False(Shown("Main/CommonUI/Tutorial"));
    }

    // A step's handler acts only on its own step: the others leave the step, the clips above the
    // lock, the cash and the saved state as they were.
    [Fact]
    public void HandlersActOnlyOnTheirOwnStep()
    {
        Start(tutorialDone: false);
        Click("Main/UserInterface/EnterGamePanel/PlayBtn");
        ClientDataVo.userData.cash = 40;
        // Each handler is called, with null for any arguments, at a step that is not its own; none
        // may throw or change the step, controls, cash or saved flag.
        TutorialManager.OnPanFilled();
        TutorialManager.OnPanMakeRotation();
        TutorialManager.OnPanFlipped();
        TutorialManager.OnPanCakeRemoved(null);
        TutorialManager.OnDoughPanelOpen(null, null, null);
        TutorialManager.OnDoughMixed();
        // The cast picks the OnCitySelectOpen overload taking a ShopButtonUI; the two-argument one
        // is called further down.
        TutorialManager.OnCitySelectOpen((ShopButtonUI)null);
        TutorialManager.OnEndPanelAppearOpen(null);
        TutorialManager.OnShopOpen(null);
        TutorialManager.OnPanBuyed();
        Assert.Equal(TutorialStep.GAME_ENTER, TutorialManager.currentStep);
        Assert.Equal(new[] { "PlayBtn" }, ShownChildren(T + "InteractiveContainer"));
        Assert.Equal(40, ClientDataVo.userData.cash);
        Assert.False(PlayerPrefs.HasKey("activeTutorial"));

        Click(Box + "PlayBtn");
        // Once past GAME_ENTER, calling the earlier steps' handlers must not step back.
        TutorialManager.OnEnterGamePanel();
        TutorialManager.OnCitySelectOpen(null, null);
        TutorialManager.OnGameOpen();
        TutorialManager.OnGameStart(null, null);
        Expect(TutorialStep.WORK_TIME, "FadeTime", 1, true, true, null, "Pan_1");
        Assert.Empty(Exceptions);
    }

    // Opening the start menu at GAME_ENTER steps back to CITY_SELECT and puts Play back in its
    // place, so the next city panel prompts again.
    [Fact]
    public void StartMenuAtGameEnterStepsBackToCitySelect()
    {
        Start(tutorialDone: false);
        Click("Main/UserInterface/EnterGamePanel/PlayBtn");
        // Escape from the city panel at GAME_ENTER returns to the enter-game panel.
        Key(KeyCode.Escape);
        Assert.True(Shown("Main/UserInterface/EnterGamePanel"));
        Assert.Equal(TutorialStep.CITY_SELECT, TutorialManager.currentStep);
        Assert.Empty(ShownChildren(T + "InteractiveContainer"));
        GameObject play = Find("Main/UserInterface/CitySelectPanel/PlayBtn");
        Assert.Equal(4, play.transform.GetSiblingIndex());
        Assert.False(play.GetComponent<ButtonUI>().highLight);

        // Opening the city panel again re-enters GAME_ENTER and highlights the same Play object.
        Click("Main/UserInterface/EnterGamePanel/PlayBtn");
        Expect(TutorialStep.GAME_ENTER, null, 0, false, false, null, "PlayBtn");
        Assert.True(play.GetComponent<ButtonUI>().highLight);
    }

    // An unreadable saved state is logged and dropped, and the tutorial runs.
    [Fact]
    public void UnreadableSavedStateLeavesTheTutorialOn()
    {
        Start(tutorialDone: false);
        // "yes" is not a value the saved flag reads as. The next start logs exactly one exception,
        // deletes the key and keeps the tutorial on.
        PlayerPrefs.SetString("activeTutorial", "yes");
        PlayerPrefs.Save();
        Start(tutorialDone: false, keepPrefs: true);
        Assert.Single(Exceptions);
        Assert.False(PlayerPrefs.HasKey("activeTutorial"));
        Click("Main/UserInterface/EnterGamePanel/PlayBtn");
        Expect(TutorialStep.GAME_ENTER, null, 0, false, false, null, "PlayBtn");
    }

    // Frames run until the step, and a few more; then its overlay, tip (number, OK button), screen
    // lock, the hand clip it starts and the clips moved above the lock.
    private static void Expect(TutorialStep step, string fade, int tip, bool ok, bool locked, string hand, params string[] reachable)
    {
        // Gives up after 400 frames and leaves the assertion below to report the wrong step; the
        // 10 extra frames let the step's display settle before checking.
        for (int i = 0; i < 400 && TutorialManager.currentStep != step; i++)
        {
            Step();
        }
        Step(10);
        Assert.Equal(step, TutorialManager.currentStep);
        // A null fade means no overlay child is shown; tip 0 means the tooltip is hidden, and its
        // text and OK button are not checked.
        Assert.Equal(fade == null ? new string[0] : new[] { fade }, ShownChildren(T + "FadeContainer"));
        Assert.Equal(tip > 0, Shown(T + "Tooltip"));
        if (tip > 0)
        {
            // Exactly one layout under the tooltip may be shown; its label must match the
            // localized text for this tip number.
            string layout = T + "Tooltip/Layout/" + ShownChildren(T + "Tooltip/Layout").Single();
            Assert.Equal(Locale.GetProperty("tutorial_tip_" + tip + "_label_text"), Text(layout + "/Label/Label"));
            Assert.Equal(ok, Shown(Ok));
        }
        Assert.Equal(locked, Shown(T + "LockSprite"));
        if (hand != null)
        {
            Assert.True(Shown(T + "HandAnimation"));
            Assert.Equal(hand, Get<Animator>(T + "HandAnimation").currentState);
        }
        // Reachable controls are compared in sibling order, so the order of the params matters.
        Assert.Equal(reachable, ShownChildren(T + "InteractiveContainer"));
    }

    private static string[] ShownChildren(string path)
    {
        Transform t = Find(path).transform;
        // Only children active in the hierarchy count, kept in sibling order, which the
        // comparisons above rely on.
        return Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.gameObject.activeInHierarchy).Select(c => c.name).ToArray();
    }
}
