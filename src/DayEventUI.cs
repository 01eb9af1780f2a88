/*
 * Plans and runs the day's inspection events. A five-day cycle of event lists is generated,
 * shuffled and saved to preferences, and one entry is chosen per day from the total day count. For
 * that day, CreateEvents schedules roach spawn times, adds an indicator per event to the grid,
 * links the health indicator to the roach manager and starts the popup chain. CheckPopup starts
 * that chain and is also the popup's close callback, so each close shows the next event until all
 * are shown and popupCloseCallback fires. Pancake overheats and roach escapes raise indicators,
 * and penalty totals are read back from the grid.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DayEventUI : ClipUI
{
    #region FIELDS
    /// <summary>
    /// Bounds for the number of power breaks in a day; both ends can be drawn.
    /// </summary>
    public const Int32 minElectricityDayBreaks = 1; //INCLUDED
    public const Int32 maxElectricityDayBreaks = 3; //INCLUDED
    private DayEventPopupUI popupUI;
    private PanManagerUI _panManager;
    private GridUI indicatorGrid;
    private RoachManagerUI roachManagerUI;
    /// <summary>
    /// The current day's list, taken from its entry in dayEvents; null on days without events.
    /// </summary>
    private List<DayEventType> currentDayEvents;
    public Action popupCloseCallback;
    /// <summary>
    /// One entry per day of the cycle; a null entry is a day with no events.
    /// </summary>
    private List<List<DayEventType>> dayEvents;
    #endregion FIELDS

    #region OVERRIDE_METHODS
    protected override void OnInit()
    {
        base.OnInit();

        // Must be set before any popup closes, since each close advances the popup chain through
        // CheckPopup.
        popupUI.closePanelCallback = CheckPopup;

        visible = true;

        LoadStoredEventOrder();
    }

    private void SaveStoredEventOrder()
    {
        // Each day is stored as one string: "null" for a day without events, otherwise the integer
        // values joined by commas, e.g. values 2 and 4 become "2,4".
        List<string> storedEvents = new List<string>();
        for (int i = 0; i < dayEvents.Count; i++)
        {
            if(dayEvents[i] == null)
            {
                storedEvents.Add("null");
            }
            else
            {
                List<DayEventType> evts = dayEvents[i];
                string evt = string.Empty;
                for (int j = 0; j < evts.Count; j++)
                {
                    evt += ((int)evts[j]).ToString();
                    if(j < evts.Count -1) evt += ',';
                }
                storedEvents.Add(evt);
            }
        }

        PrefsData.Write(storedEvents, "dayEventList");
        PrefsData.Save();
    }

    private void LoadStoredEventOrder()
    {
        List<string> storedEvents = new List<string>();
        dayEvents = new List<List<DayEventType>>();

        // Stays empty if nothing was stored, which makes GenerateEvents build a new list.
        PrefsData.ReadList(ref storedEvents, "dayEventList");
        for (int i = 0; i < storedEvents.Count; i++)
        {
            if(storedEvents[i] == "null")
            {
                dayEvents.Add(null);
            }
            else
            {
                string[] evts = storedEvents[i].Split(',');
                List<DayEventType> events = new List<DayEventType>();
                for (int j = 0; j < evts.Length; j++)
                {
                    events.Add((DayEventType)int.Parse(evts[j]));
                }
                dayEvents.Add(events);
            }
        }
    }

    protected override ChildrenParseResult OnChildParse(Transform child, int index)
    {
        switch (child.name)
        {
            case "IndicatorContainer":
                indicatorGrid = ClipUI.AddComponent<GridUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "WarningPopup":
                popupUI = ClipUI.AddComponent<DayEventPopupUI>(child);
                return ChildrenParseResult.CONTINUE;
            case "RoachContainer":
                roachManagerUI = ClipUI.AddComponent<RoachManagerUI>(child);
                return ChildrenParseResult.CONTINUE;
        }
        return base.OnChildParse(child, index);
    }

    #endregion OVERRIDE_METHODS

    #region EVENTS
    private void OnPancakeFire(PanCakeVo panCakeVo)
    {
        InspectorIndicatorUI fireIndicator = GetIndicator(DayEventType.FIREMAN);
        if (fireIndicator != null)
        {
            // Five overheats from zero bring the indicator to its full value of 1, where the
            // penalty is charged.
            fireIndicator.value += 0.2f;
        }
    }

    private void CheckPopup()
    {
        // The popup's showed count is the index of the next event, so events appear in list order,
        // one per close.
        if (currentDayEvents != null && currentDayEvents.Count > popupUI.showed)
             popupUI.Show(currentDayEvents[popupUI.showed]);
        else
        {
            // Reached at once on days with no events, and after the last event popup closes; the
            // count is reset for the next day.
            popupCloseCallback();
            popupUI.ResetShowedCount();
        }
    }

    #endregion EVENTS

    #region METHODS
    public void PanServed(PanCakeVo pancakeVo)
    {
    }

    public void GenerateEvents(float dayDuration)
    {
        // Clears the previous day's indicators, roaches and popup count before the new day is set
        // up.
        GameEnds();

        if (!TutorialManager.isActive)
        {
            // Position in the five-day cycle; at 0 a new shuffled list is made, e.g. day 10 gives
            // 0 and regenerates, while day 12 uses entry 2.
            int cur = ClientDataVo.userData.totalDays % 5;
            if (dayEvents.Count == 0 || cur == 0)
                GenerateEventList();
            currentDayEvents = dayEvents[cur];
        }

        CreateEvents(dayDuration);
    }

    private void GenerateEventList()
    {
        dayEvents.Clear();

        List<DayEventType> evts = new List<DayEventType>();
        evts.Add(DayEventType.POWER);
        dayEvents.Add(evts);

        evts = new List<DayEventType>();
        evts.Add(DayEventType.HEALTH);
        dayEvents.Add(evts);

        evts = new List<DayEventType>();
        evts.Add(DayEventType.FIREMAN);
        dayEvents.Add(evts);

        dayEvents.Add(null);
        dayEvents.Add(null);

        // Swaps each position with a random one at or after it, giving a uniform shuffle of the
        // three single-event days and the two empty days.
        for (int i = 0; i < dayEvents.Count; i++)
        {
            List<DayEventType> tmp = dayEvents[i];
            var swapIndex = UnityEngine.Random.Range(i, dayEvents.Count);
            dayEvents[i] = dayEvents[swapIndex];
            dayEvents[swapIndex] = tmp;
        }

        // Saved right away so the same order is reloaded after a restart within the cycle.
        SaveStoredEventOrder();
    }

    private void CreateEvents(float dayDuration)
    {
        if (!TutorialManager.isActive)
        {
            // Integer Random.Range excludes its upper bound, so 10 to 16 spawn times are drawn,
            // spread by GetTimePoints with a minimum distance of 20.
            roachManagerUI.RoachesRunPoints(GetTimePoints(dayDuration, UnityEngine.Random.Range(10, 17), 20));
        }

        if (currentDayEvents != null)
        {
            for (int i = 0; i < currentDayEvents.Count; i++)
            {
                InspectorIndicatorUI indicator = null;
                // Every event except NONE gets an indicator; only the health indicator is linked
                // to roaches, and that link is set after RoachesRunPoints above, whose Clear would
                // otherwise reset it to null.
                if (currentDayEvents[i] != DayEventType.NONE) indicator = CreateInspectorIndicator(currentDayEvents[i]);
                if (currentDayEvents[i] == DayEventType.HEALTH) roachManagerUI.indicator = indicator;
            }
        }

        // Starts the popup chain for the day.
        CheckPopup();
    }

    public List<float> GetPowerBreakTs(float dayDuration)
    {
        // An empty list means no power breaks today.
        if (currentDayEvents == null || currentDayEvents.Contains(DayEventType.POWER) == false) return new List<float>();
        
        // Integer Range excludes its upper bound, hence the +1 to draw 1 to 3 breaks.
        int electricityDayBreaks = UnityEngine.Random.Range(minElectricityDayBreaks, maxElectricityDayBreaks + 1);
        return GetTimePoints(dayDuration, electricityDayBreaks, 180);
    }

    /// <summary>
    /// Splits the day, minus a 5% margin at each end, into totalBreaks equal slots and draws one
    /// time per slot; when a slot starts closer than minTsDistance to the previous time, its start
    /// moves to previous plus minTsDistance or, if that passes the slot's end, to the slot's
    /// midpoint. Example: dayDuration 200, 2 breaks and distance 180 give a margin of 10 and a slot
    /// of 90; a first time of 50 moves the second slot's start from 90 to 135, so the second time
    /// lies between 145 and 190.
    /// </summary>
    private List<float> GetTimePoints(float dayDuration, int totalBreaks, float minTsDistance)
    {
        List<float> ts = new List<float>();
        float marginGap = dayDuration * 0.05f;
        float currentGap = (dayDuration - marginGap * 2) / totalBreaks;
        float timePoint = 0f;
        float lastPoint = 0f;
        float rangeStart = 0f;

        for (int i = 1; i <= totalBreaks; i++)
        {
            lastPoint = timePoint;
            rangeStart = currentGap * (i - 1);

            // lastPoint is zero only before the first time is drawn, so the first slot is never
            // adjusted.
            if (lastPoint != 0 && rangeStart - lastPoint < minTsDistance)
            {
                if (lastPoint + minTsDistance > currentGap * i)
                {
                    rangeStart += (currentGap * i - rangeStart) / 2;
                }
                else
                {
                    rangeStart = lastPoint + minTsDistance;
                }
            }

            // lastPoint includes the margin while rangeStart does not, so the spacing check runs
            // against offset values.
            timePoint = UnityEngine.Random.Range(rangeStart, currentGap * i) + marginGap;
            ts.Add(timePoint);
        }

        return ts;
    }

    public void GameEnds()
    {
        popupUI.ResetShowedCount();
        if (currentDayEvents != null)
            currentDayEvents.Clear();
        indicatorGrid.Clear();
        roachManagerUI.Clear();
    }

    private InspectorIndicatorUI CreateInspectorIndicator(DayEventType type)
    {
        // Each indicator is a new prefab instance, added to the grid that penaltyCount,
        // penaltyCost and GetIndicator scan.
        GameObject indicatorObj = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/Game/InspectionIndicator"));
        InspectorIndicatorUI indicator = ClipUI.AddComponent<InspectorIndicatorUI>(indicatorObj);
        indicator.type = type;
        indicatorGrid.AddItem(indicator);
        return indicator;
    }

    public void CheckTime(float timePassed)
    {
        roachManagerUI.CheckTime(timePassed);
    }

    #endregion METHODS

    #region GETTERS_SETTERS
    /// <summary>
    /// Counts indicators that reached full value, since penalty is nonzero only then.
    /// </summary>
    public int penaltyCount
    {
        get
        {
            int count = 0;
            for (int i = 0; i < indicatorGrid.Count; i++)
            {
                InspectorIndicatorUI indicator = indicatorGrid.GetItem(i) as InspectorIndicatorUI;
                if (indicator.penalty > 0) count++;
            }
            return count;
        }
    }

    public int penaltyCost
    {
        get
        {
            int sum = 0;
            for (int i = 0; i < indicatorGrid.Count; i++)
            {
                InspectorIndicatorUI indicator = indicatorGrid.GetItem(i) as InspectorIndicatorUI;
                sum += indicator.penalty;
            }
            return sum;
        }
    }

    /// <summary>
    /// Returns the first indicator of the given type, or null if the day has none, as on days
    /// without a fireman event.
    /// </summary>
    private InspectorIndicatorUI GetIndicator(DayEventType type)
    {
        for (int i = 0; i < indicatorGrid.Count; i++)
        {
            InspectorIndicatorUI inspectorIndicator = indicatorGrid.GetItem(i) as InspectorIndicatorUI;
            if (inspectorIndicator.type == type)
                return inspectorIndicator;
        }
        return null;
    }

    public PanManagerUI panManager
    {
        set
        {
            _panManager = value;
            // Every pan reports its overheats here, which feeds the fireman indicator.
            for (int i = 0; i < _panManager.panList.Count; i++)
            {
                _panManager.panList[i].panCakeOverheatCallback = OnPancakeFire;
            }
        }
    }

    public int killedRoaches
    {
        get
        {
            return roachManagerUI.killedRoaches;
        }
    }

    public int runAwayRoaches
    {
        get
        {
            return roachManagerUI.runAwayRoaches;
        }
    }
    #endregion GETTERS_SETTERS
}
