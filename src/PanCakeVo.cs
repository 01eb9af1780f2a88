/*
 * Models one pancake as two PanCakeSideVo sides that share one random fry rate and the stats, and
 * drives both sides together through start, pause, resume, stop and update. The constructor marks
 * side 1 as front, and SwapSides flips both flags, keeping them opposite. The two sides' fry
 * values are judged into a condition, which selects a per-city profit scaled by the cash stat.
 */
using UnityEngine;

public class PanCakeVo
{
    public int index;
    public PanCakeSideVo panSide1Vo;
    public PanCakeSideVo panSide2Vo;
    public bool trashed;

    private bool fry;
    private StatItemVo stats;

    public PanCakeVo(StatItemVo stats)
    {
        this.stats = stats;
        // The int overload excludes the upper bound, so the rate is 16 to 27.
        int fryModificator = Random.Range(16, 28);
        panSide1Vo = new PanCakeSideVo(fryModificator, stats);
        panSide2Vo = new PanCakeSideVo(fryModificator, stats);
        panSide1Vo.front = true;
    }

    public void StartFry()
    {
        panSide1Vo.StartFry();
        panSide2Vo.StartFry();
        fry = true;
    }

    public void StopFry()
    {
        panSide1Vo.StopFry();
        panSide2Vo.StopFry();
        fry = false;
    }

    public void PauseFry()
    {
        panSide1Vo.PauseFry();
        panSide2Vo.PauseFry();
    }

    public void ResumeFry()
    {
        panSide1Vo.ResumeFry();
        panSide2Vo.ResumeFry();
    }

    public void SwapSides()
    {
        // Toggles the sides: with side 1 front and side 2 back, side 1 takes side 2's false and
        // side 2 becomes true.
        panSide1Vo.front = panSide2Vo.front;
        panSide2Vo.front = !panSide1Vo.front;
    }

    public void UpdateValue()
    {
        panSide1Vo.UpdateValue();
        panSide2Vo.UpdateValue();
        
        // Overheat spreads: once either side starts its overheat timer, the other side's timer is
        // started too, so both accrue the overheat penalty.
        if (panSide1Vo.overheat || panSide2Vo.overheat)
        {
            panSide1Vo.overheat = true;
            panSide2Vo.overheat = true;
        }
    }

    public PanCakeSideVo frontSide
    {
        get
        {
            return panSide1Vo.front ? panSide1Vo : panSide2Vo;
        }
    }

    public PanCakeSideVo backSide
    {
        get
        {
            return !panSide1Vo.front ? panSide1Vo : panSide2Vo;
        }
    }

    public float bakeValue
    {
        get
        {
            // A plain mean of the two side values, without the percentage scaling used by
            // panCakeCondition.
            return (panSide1Vo.fryValue + panSide2Vo.fryValue) / 2f;
        }
    }

    public bool isFrying
    {
        get
        {
            return fry;
        }
    }

    public PanCakeCondition panCakeCondition
    {
        get
        {
            if (trashed)
            {
                return PanCakeCondition.TRASHED;
            }
            else
            {
                float first = panSide1Vo.fryValue;
                float second = panSide2Vo.fryValue;
                // maxFryValue / 100 is 2, so this is the mean side value as a percentage of the
                // cap; sides 100 and 104 give 51.
                float averagePercentValue = (Mathf.Abs((first + second) / 2 / (PanCakeSideVo.maxFryValue / 100)));
                // Either side above 150 or below 50 is TERRIBLE, whatever the average.
                if (first > 150 || second > 150 || first < 50 || second < 50)
                {
                    Util.DebugLog("TERRIBLE: " + first + "x" + second + ", averagePercentValue: " + averagePercentValue);
                    return PanCakeCondition.TERRIBLE;
                }
                else
                {
                    // The bands nest around 50 percent, a mean value of 100: within 1.5 is
                    // PERFECT, within 3 GOOD, within 5 NORMAL, otherwise BAD. Sides 90 and 100
                    // give 47.5, so GOOD.
                    if (averagePercentValue >= 48.5f && averagePercentValue <= 51.5f)
                    {
                        Util.DebugLog("PERFECT: " + first + "x" + second + ", averagePercentValue: " + averagePercentValue);
                        return PanCakeCondition.PERFECT;
                    }
                    else
                    if (averagePercentValue >= 47f && averagePercentValue < 48.5f || averagePercentValue > 51.5f && averagePercentValue <= 53f)
                    {
                        Util.DebugLog("GOOD: " + first + "x" + second + ", averagePercentValue: " + averagePercentValue);
                        return PanCakeCondition.GOOD;
                    }
                    else
                        if (averagePercentValue >= 45f && averagePercentValue < 47f || averagePercentValue > 53f && averagePercentValue <= 55f)
                    {
                        Util.DebugLog("NORMAL: " + first + "x" + second + ", averagePercentValue: " + averagePercentValue);
                        return PanCakeCondition.NORMAL;
                    }
                    else
                    {
                        Util.DebugLog("BAD: " + first + "x" + second + ", averagePercentValue: " + averagePercentValue);
                        return PanCakeCondition.BAD;
                    }
                }
            }
        }
    }

    public int conditionPrice
    {
        get
        {
            CityDataVo city = ClientDataVo.userData.city;
            float profit = 0;
            switch (panCakeCondition)
            {
                case PanCakeCondition.PERFECT:
                    profit = city.perfectProfit;
                    break;
                case PanCakeCondition.GOOD:
                    profit = city.goodProfit;
                    break;
                case PanCakeCondition.NORMAL:
                    profit = city.normalProfit;
                    break;
                case PanCakeCondition.BAD:
                    profit = city.badProfit;
                    break;
                case PanCakeCondition.TERRIBLE:
                    profit = city.terribleProfit;
                    break;
                case PanCakeCondition.TRASHED:
                    profit = city.trashedProfit;
                    break;
            }
            // The cash stat adds a fraction of the base profit before truncation to int; a base of
            // 10 with cash 0.5 gives 15.
            profit = profit + profit * stats.cash;
            return (int)profit;
        }
    }

    public bool overheat
    {
        get
        {
            return panSide1Vo.overheat || panSide2Vo.overheat;
        }
    }

    public float overheatDuration
    {
        get
        {
            // Reads side 1 only; UpdateValue starts both sides' overheat timers in the same call.
            return panSide1Vo.overheatDuration;
        }
    }
}
