/*
 * Spawns roaches at scheduled times and counts them. RoachesRunPoints resets the counters and
 * stores a list of times, and CheckTime, given the time passed, consumes at most the first stored
 * time per call and spawns a roach for it only while PanelManager.isKitchenOnly is true. Kills are
 * counted through each roach's callback, and escapes raise the linked indicator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoachManagerUI : ClipUI
{
    #region FIELDS
    private List<float> timePoints;
    private int _createdRoaches;
    private int _killedRoaches;
    public InspectorIndicatorUI indicator;
    #endregion FIELDS

    #region CREATING
    private void RunRoaches(int count)
    {
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                CreateRoach();
            }
        }
    }

    private void CreateRoach()
    {
        GameObject roachObj = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Prefabs/Game/Roach"));
        RoachUI roach = ClipUI.AddComponent<RoachUI>(roachObj);
        roach.transform.SetParent(this.transform);
        // Integer Range excludes 10, so the trajectory is 1 to 9.
        roach.RunRoach(UnityEngine.Random.Range(1, 10));
        roach.roachKillCallback = OnRoachKill;
        roach.roachRunAwayCallback = RoachRunAway;
        _createdRoaches++;
    }
    #endregion CREATING

    #region EVENTS
    private void OnRoachKill()
    {
        _killedRoaches++;
    }

    private void RoachRunAway()
    {
        // Five escapes bring an indicator from zero to full.
        if (indicator != null) indicator.value += 0.2f;
    }
    #endregion EVENTS

    #region METHODS
    public void RoachesRunPoints(List<float> timePoints)
    {
        // Clear also drops the indicator, so callers link one after this call.
        Clear();
        this.timePoints = timePoints;
    }

    public void CheckTime(float timePassed)
    {
        // Only the first time is checked, so if several times have passed they are consumed one
        // per call.
        if (timePoints != null && timePoints.Count > 0 && timePassed >= timePoints[0])
        {
            // The time is removed even when no roach spawns.
            if(PanelManager.isKitchenOnly) RunRoaches(1);
            timePoints.RemoveAt(0);
        }
    }
    #endregion METHODS

    #region GETTERS_SETTERS
    public int killedRoaches
    {
        get
        {
            return _killedRoaches;
        }
    }

    public int createdRoaches
    {
        get
        {
            return _createdRoaches;
        }
    }

    public int runAwayRoaches
    {
        get
        {
            // Includes roaches still running, since every created roach that was not killed
            // counts.
            return _createdRoaches - _killedRoaches;
        }
    }
    #endregion GETTERS_SETTERS

    public void Clear()
    {
        indicator = null;
        _createdRoaches = 0;
        _killedRoaches = 0;

        if (timePoints != null)
            timePoints.Clear();
        timePoints = null;
    }
}
