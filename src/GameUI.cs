/*
 * Runs one baking day's screen. OnInit wires the child panels together through callbacks, and
 * opening loads the city's kitchen prefab, whose timer and pan manager drive the day. Control
 * passes from the start panel's play button to StartDay, then from the closed day-event popup to
 * StartGame, then from the closed day popup to ActivateGame, which lets the timer run. OnUpdate
 * checks for power breaks, the last game hour and the Escape key on every frame. Once the timer
 * has stopped and panManager reports all pans removed, GameEnds computes stats and the quest
 * result, and the stats panel's OK button loops back to OpenNewGame.
 */
using UnityEngine;
using System;

public class GameUI : PanelUI {
    public TimerUI timerUI{
        get{
            return _timerUI;
        }
    }
    /// <summary>
    /// Reads false when no kitchen is loaded. Otherwise a day counts as active while the timer runs
    /// or until panManager reports all pans removed.
    /// </summary>
    public bool isGameActive{
        get{
            if (timerUI == null || panManager == null) return false;
            else return timerUI.isRunning || !panManager.allPansRemoved;
        }
    }
    public const float dayDuration = 720; // 12 * 60  12 hours of duration

    private PanManagerUI panManager;
    private TimerUI _timerUI;

    private NewGamePanelUI startPanelUI;
    private StatsPanelUI statsPanelUI;
    private GameTopMenuUI topMenu;
    private DoughUI doughUI;
    private DayPopupUI dayPopupUI;
    private SwitchPanelUI switchPanel;
    private ImageUI darkShadowUI;
    private ButtonUI electricityBtn;

    private DayEventUI dayEventUI;
    private PausePanelUI pausePanel;
    private QuestPopupUI questPopupUI;

    private ClipUI kitchenContainer;

    private GameStatsVo gameStats;
	private QuestManager questManager;

    /// <summary>
    /// Every child field used here is assigned in OnChildParse, so the children must be parsed
    /// before this runs.
    /// </summary>
    protected override void OnInit(){
        base.OnInit();
        gameStats = new GameStatsVo();
		questManager = new QuestManager();
        visible = false;
        topMenu.pauseBtnCallback = PauseGame;
        topMenu.doughBarClickCallback = OpenDoughPanel;
        switchPanel.darkShadowUI = darkShadowUI;
        switchPanel.electricityBtn = electricityBtn;
        dayEventUI.popupCloseCallback = StartGame;
        pausePanel.unpauseCallback = UnpauseGame;
        doughUI.doughPanelCloseCallback = OnCloseDoughPanel;
        doughUI.doughPanelOpenCallback = OpenDoughPanel;
        dayPopupUI.closePanelCallback = ActivateGame;
        statsPanelUI.okCallback = OpenNewGame;
        startPanelUI.playBtnCallback = StartDay;
        questPopupUI.closePanelCallback = statsPanelUI.Open;
    }

    public override void Localize(){
        base.Localize();
        electricityBtn.label = Locale.electricity_btn_label;
    }

    /// <summary>
    /// The start panel is shown before the tutorial check. In the tutorial, StartDay then closes it
    /// at once, skipping the play button.
    /// </summary>
    protected override void OnOpen(){
        base.OnOpen();
        TutorialManager.OnGameOpen();
        LoadKitchen();
        doughUI.GameInited();
        switchPanel.GameInited();
        AudioManager.instance.musicVolume = 0.5f;
        pausePanel.Close();
        doughUI.CloseDoughPanel();
        OpenNewGame();

        if (TutorialManager.isActive){
            StartDay();
        }
    }

    private void OpenNewGame(){
		questManager.GenerateQuest();
		startPanelUI.UpdateQuest(questManager.activeQuest);
        startPanelUI.Open();
    }

    /// <summary>
    /// isGameActive is read before DestroyKitchen nulls the timer and pan manager. After that it
    /// would read false, so an unfinished day would be neither ended nor saved.
    /// </summary>
    protected override void OnClose(){
        base.OnClose();
        if (isGameActive){
            dayEventUI.GameEnds();
            ClientDataVo.userData.SaveUserData();
        }
        DestroyKitchen();
    }

    #region build methods
    protected override ChildrenParseResult OnChildParse(Transform child, int index){
        switch(child.name)
        {
        case "NewGamePanel":
            startPanelUI = AddComponent<NewGamePanelUI>(child);
            return ChildrenParseResult.CONTINUE;
        case "TopMenu":
            topMenu = AddComponent<GameTopMenuUI>(child);
            return ChildrenParseResult.CONTINUE;
        case "EffectContainer":
            EffectManager.instance.effectContainer = child;
            return ChildrenParseResult.CONTINUE;
        case "PausePanel":
            pausePanel = AddComponent<PausePanelUI>(child);
            return ChildrenParseResult.CONTINUE;
        case "SwitchPanel":
            switchPanel = AddComponent<SwitchPanelUI>(child);
            // Closing the switch panel re-applies the power state, for example resuming the pans
            // when electricityOn is now true.
            switchPanel.closePanelCallback = UpdateElectricityStatus;
            return ChildrenParseResult.CONTINUE;
        case "DarkShadow":
            darkShadowUI = AddComponent<ImageUI>(child);
            return ChildrenParseResult.CONTINUE;
        case "ElectricityButton":
            electricityBtn = AddComponent<ButtonUI>(child);
            electricityBtn.clickCallback = OnElectricityClick;
            return ChildrenParseResult.CONTINUE;
        case "DayEvent":
            dayEventUI = AddComponent<DayEventUI>(child);
            return ChildrenParseResult.CONTINUE;
        case "Dough":
            doughUI = AddComponent<DoughUI>(child);
            return ChildrenParseResult.CONTINUE;
        case "DayPopup":
            dayPopupUI = AddComponent<DayPopupUI>(child);
            return ChildrenParseResult.CONTINUE;
        case "StatsPanel":
            statsPanelUI = AddComponent<StatsPanelUI>(child);
            return ChildrenParseResult.CONTINUE;
        case "QuestPopup":
            questPopupUI = AddComponent<QuestPopupUI>(child);
            return ChildrenParseResult.CONTINUE;
        default:
            return base.OnChildParse(child, index);
        }
    }
    #endregion build methods

    #region kitchen load manager
    private void LoadKitchen(){
        // The prefab path ends in the city id, so city 3 loads "Prefabs/Game/Kitchens/Kitchen_3".
        // Each city needs its own prefab under Resources.
        GameObject kitchenGO = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Game/Kitchens/Kitchen_"+ClientDataVo.userData.city.id));
        kitchenGO.transform.SetParent(transform);
        // As the first sibling, the kitchen draws behind this panel's other children.
        kitchenGO.transform.SetAsFirstSibling();
        kitchenContainer = AddComponent<ClipUI>(kitchenGO);
        kitchenContainer.rectTransform.offsetMax = Vector2.zero;
        kitchenContainer.rectTransform.offsetMin = Vector2.zero;
        // This fills _timerUI and panManager from children named "Timer" and "PanManager". The
        // next lines assume the prefab has a PanManager.
        ParseChildrens(kitchenGO.transform, GetKitchenComponents);
        panManager.Reset();
        dayEventUI.panManager = panManager;
        panManager.panCakeRemoveCallback = PanCakeRemove;
    }

    private void DestroyKitchen(){
        if (panManager != null) {
            panManager.Destroy();
            panManager = null;
        }
        if (timerUI != null) {
            _timerUI.Destroy();
            _timerUI = null;
        }
        if (kitchenContainer != null) {
            kitchenContainer.Destroy();
        }
    }

    private void GetKitchenComponents(Transform child){
        if (child.name == "Timer")
        {
            _timerUI = AddComponent<TimerUI>(child);
        }
        else if (child.name == "PanManager")
        {
            panManager = AddComponent<PanManagerUI>(child);
        }
    }
    #endregion kitchen managers

    protected override void OnUpdate(){
        base.OnUpdate();
        // Power breaks are checked only when a kitchen is loaded, the switch panel is closed and
        // no pan animation is running.
        if (panManager != null && !switchPanel.visible && !panManager.hasAnimationRunning){
            switchPanel.CheckBreak(timerUI.timePassed);
            UpdateElectricityStatus();
            if (!switchPanel.electricityOn)
                darkShadowUI.visible = true;
        }
        if (timerUI != null && timerUI.isRunning){
            // With the 720 total, the one-hour-left sound fires once timePassed reaches 660. The
            // blinking flag stops it from repeating on every frame.
            if (timerUI.totalDuration - timerUI.timePassed <= 60 && !timerUI.blinking){
                AudioManager.PlaySound(SoundType.ONE_HOUR_LEFT, true);
                timerUI.blinking = true;
            }
            dayEventUI.CheckTime(timerUI.timePassed);
        }
        if (Input.GetKeyDown(KeyCode.Escape) && !pausePanel.visible){
            // During the tutorial, Escape pauses only once the current step is SWITCH_PANEL or
            // later in the enum order.
            if (!TutorialManager.isActive || TutorialManager.currentStep >= TutorialStep.SWITCH_PANEL){
                PauseGame();
            }
        }
    }

    #region panels management

    private void OnElectricityClick(){
        switchPanel.Open();
    }

    /// <summary>
    /// With power on, the pans resume unless the pause panel is open, so a pause is not undone.
    /// With power off, the pans pause and the shadow shows, and the switch button stays hidden
    /// while the dough panel is open.
    /// </summary>
    private void UpdateElectricityStatus(){
        if (switchPanel.electricityOn){
            if (!pausePanel.visible)
                panManager.pause = false;
            darkShadowUI.visible = false;
            switchPanel.HideButton();
        }else{
            panManager.pause = true;
            darkShadowUI.visible = true;
            if (doughUI.isDoughPanelVisible){
                switchPanel.HideButton();
            }else{
                switchPanel.ShowButton();
            }
        }
    }

    private void StartDay(){
        ClientDataVo.userData.totalDays++;
        statsPanelUI.Close();
        startPanelUI.Close();
        SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Day", "Start", "pans", ClientDataVo.userData.activePans);
        // "@1" becomes the new day count, so the fifth day shows "5".
        dayPopupUI.label = Locale.new_day_label.Replace("@1", ClientDataVo.userData.totalDays.ToString());
        dayEventUI.GenerateEvents(dayDuration);
    }

    private void StartGame(){
        doughUI.StartGame();
        gameStats.Reset();
        if (ClientDataVo.userData.totalDays > 1){
            // Half of the remaining dough carries over, rounded half up: 7 becomes (int)(3.5 +
            // 0.5) = 4.
            ClientDataVo.userData.dough = (int)(ClientDataVo.userData.dough * 0.5f + 0.5f);
        }else{
            // The first day, which StartDay has already counted; with 3 active pans that gives 30.
            ClientDataVo.userData.dough = 10 * ClientDataVo.userData.activePans;
        }
        startPanelUI.Close();
        timerUI.blinking = false;
        timerUI.StartTimer(OnTimerFinished, dayDuration);
        panManager.StartGame(timerUI);
        // Power-break times are derived from totalDuration, so this must follow StartTimer.
        switchPanel.Reset(dayEventUI.GetPowerBreakTs(timerUI.totalDuration));
        UpdateElectricityStatus();
        // Outside the tutorial, the timer waits paused with filling blocked until the day popup
        // closes and ActivateGame lifts both.
        if (!TutorialManager.isActive){
            dayPopupUI.Open();
            panManager.allowFill = false;
            timerUI.pause = true;
        }else{
            panManager.allowFill = true;
        }
    }

    private void ActivateGame(){
        panManager.allowFill = true;
        timerUI.pause = false;
    }

    private void PauseGame(){
		if (dayPopupUI.visible) dayPopupUI.Close();
        timerUI.pause = true;
        panManager.pause = true;
        pausePanel.Open();
    }

    private void UnpauseGame(){
        panManager.pause = false;
        timerUI.pause = false;
        pausePanel.Close();
    }

    #endregion panels management

    /// <summary>
    /// After time runs out no new pans may be filled, but the day ends only once the pans are
    /// removed. If they already are, no removal callback will come, so the end check runs here
    /// directly.
    /// </summary>
    private void OnTimerFinished(){
        timerUI.blinking = true;
        panManager.allowFill = false;
        if (panManager.allPansRemoved)
            PanCakeRemove();
    }

    /// <summary>
    /// Receives the removed pancake from the pan manager, or null from OnTimerFinished, in which
    /// case no serve event is recorded.
    /// </summary>
    private void PanCakeRemove(PanCakeVo panCakeVo = null){
        TutorialManager.OnPanCakeRemoved(topMenu.doughBar);
        if (panCakeVo != null){
            dayEventUI.PanServed(panCakeVo);
        }
        if (!isGameActive){
            GameEnds();
        }
    }

    #region game ends
    /// <summary>
    /// The pans are stopped before their baked pancakes are read for stats. Outside the tutorial
    /// the quest popup comes first, and closing it opens the stats panel. User data is saved last.
    /// </summary>
    private void GameEnds(){
        switchPanel.GameEnds();
        timerUI.blinking = false;
        panManager.StopGame();
        gameStats.CalculateStats(panManager.bakedPanCakes, doughUI.ingredientsCost, dayEventUI.penaltyCost, dayEventUI.penaltyCount);
        statsPanelUI.UpdateStats(gameStats);
        if (!TutorialManager.isActive){
			questManager.CalculateQuestStatus(gameStats, dayEventUI.killedRoaches, dayEventUI.runAwayRoaches);
			questPopupUI.OpenPopup(questManager);
        }else{
            statsPanelUI.Open();
        }
        dayEventUI.GameEnds();
        ClientDataVo.userData.SaveUserData();
    }
    #endregion game ends

    #region dough panel open and close
    /// <summary>
    /// A repeated open while the panel is showing does nothing. While it is open, the shadow stops
    /// blocking raycasts and the pans are hidden.
    /// </summary>
    private void OpenDoughPanel(){
        if (!doughUI.isDoughPanelVisible){
            switchPanel.HideButton();
            darkShadowUI.blockRayCast = false;
            panManager.hide = true;
            doughUI.OpenDoughPanel();
        }
    }

    /// <summary>
    /// Reverses OpenDoughPanel. The switch button returns only if the power is still off.
    /// </summary>
    private void OnCloseDoughPanel(){
        darkShadowUI.blockRayCast = true;
        panManager.hide = false;
        if (!switchPanel.electricityOn)
            switchPanel.ShowButton();
    }
    #endregion dough methods

    /// <summary>
    /// The effectContainer assigned in OnChildParse is a child of this panel, so the shared
    /// instance is cleared with it.
    /// </summary>
    protected override void OnDestroy(){
        EffectManager.instance = null;
        base.OnDestroy();
    }

    
}
