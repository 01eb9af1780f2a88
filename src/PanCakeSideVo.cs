/// <summary>
/// Tracks how done one side of a pancake is. StartFry creates a running fry timer and an idle
/// overheat timer, Pause/Resume/StopFry drive both, and the time already fried is banked in
/// _fryDuration whenever the timers are replaced or destroyed. UpdateValue turns the total fried
/// time into a fry value capped at 200, using a three-zone piecewise-linear curve plus a penalty
/// for overheat time. Reaching 170 starts the overheat timer, and the sprite index and alpha are
/// derived from the fry value.
/// </summary>
public class PanCakeSideVo
{
    /// <summary>
    /// Elapsed time on the side marked front counts at this fraction, so the front side cooks five
    /// times slower than the back.
    /// </summary>
    private const float frySpeed = 0.2f;
    private const int PAN_TOTAL_STATES = 12;
    private const float overheatFryZoneVal = 170f;
    public const float maxFryValue = 200f;
    private const float overheatModificator = 50f;
    private float _fryDuration;
    private bool _front;
    private TimeStamp fryTimeStamp;
    private TimeStamp overheatTimeStamp;
    private float _overheatDuration;
    private float minFryZoneVal = 80;
    private float maxFryZoneVal = 120;
    private float middleZoneModificator = 10;
    private float fryModificator;
    private float _fryValue;

    public PanCakeSideVo(float fryModificator, StatItemVo stats)
    {
        // Both rates come from the same argument: the outer rate is scaled by (1 + burn), while
        // the middle-zone rate uses the unscaled argument and grows with zone. For example,
        // argument 20 with burn 0 and zone 1 gives 20 and 20 − 20/1.7 ≈ 8.24.
        this.fryModificator = fryModificator + fryModificator * stats.burn;
        middleZoneModificator = fryModificator - fryModificator / (1.7f * stats.zone);
    }

    public void StartFry()
    {
        // Banks any time fried on the current timers before they are replaced, so a second
        // StartFry continues the running total instead of resetting it.
        DestroyTimeStamp();
        fryTimeStamp = TimeStampManager.CreateTs(true);
        overheatTimeStamp = TimeStampManager.CreateTs(true);
        fryTimeStamp.Start();
    }

    public void StopFry()
    {
        if (fryTimeStamp != null)
        {
            _overheatDuration = overheatDuration;
            _fryDuration = duration;
            fryTimeStamp.Stop();
        }

        DestroyTimeStamp();
    }

    public void PauseFry()
    {
        if (fryTimeStamp != null)
        {
            overheatTimeStamp.Pause();
            fryTimeStamp.Pause();
        }
    }

    public void ResumeFry()
    {
        if (fryTimeStamp != null)
        {
            overheatTimeStamp.UnPause();
            fryTimeStamp.UnPause();
        }
    }

    private void DestroyTimeStamp()
    {
        if (fryTimeStamp != null)
        {
            _fryDuration = duration;
            TimeStampManager.DestroyTs(overheatTimeStamp);
            TimeStampManager.DestroyTs(fryTimeStamp);
            fryTimeStamp = null;
            overheatTimeStamp = null;
        }
    }

    /// <summary>
    /// Вычисляем полную длительность прожаривания
    /// </summary>
    private float duration
    {
        get
        {
            // The running segment is scaled as a whole by the value of front at query time, so
            // changing front without restarting the timers rescales time already elapsed on them.
            if (fryTimeStamp != null && fryTimeStamp.isRunning)
            {
                if (front)
                {
                    return _fryDuration + fryTimeStamp.duration * frySpeed;
                }
                else
                {
                    return _fryDuration + fryTimeStamp.duration;
                }
            }
            else
            {
                return _fryDuration;
            }
        }
    }

    /// <summary>
    /// Прожар в абстрактных числах
    /// </summary>
    public float fryValue
    {
        get
        {
            return _fryValue;
        }
    }

    /// <summary>
    /// Вычисляем полный прожар
    /// </summary>
    private float fryDeltaValue(float duration)
    {
        float delta = 0;
        float deltaDuration = duration;
        float segmentDuration = 0;
        // These are the times at which the curve leaves the low zone (80) and the middle zone
        // (120). With rates 20 and 8.24, fryTimeLow = 4 and fryTimeHigh ≈ 8.85.
        float fryTimeLow = minFryZoneVal / fryModificator;
        float fryTimeHigh = fryTimeLow + (maxFryZoneVal - minFryZoneVal) / middleZoneModificator;
        // Overheat adds 50 fry units per unit of overheat time on top of the time-based value.
        delta += overheatModificator * overheatDuration;
        // Peels segments off the top: time past fryTimeHigh at the outer rate, then time between
        // the two bounds at the middle rate, then the rest at the outer rate, so the loop runs at
        // most three times. With the numbers above, duration 10 gives about 23 + 40 + 80 = 143.
        while (deltaDuration > 0)
        {
            if (deltaDuration > fryTimeHigh)
            {
                segmentDuration = deltaDuration - fryTimeHigh;
                delta += segmentDuration * fryModificator;
                deltaDuration = fryTimeHigh;
            }
            else
            {
                if (deltaDuration > fryTimeLow)
                {
                    segmentDuration = deltaDuration - fryTimeLow;
                    deltaDuration = fryTimeLow;
                    delta += segmentDuration * middleZoneModificator;
                }
                else
                {
                    if (deltaDuration <= fryTimeLow)
                    {
                        delta += deltaDuration * fryModificator;
                        deltaDuration = 0;
                    }
                }
            }
        }
        return delta;
    }

    /// <summary>
    /// Часть значения дробной степени, чтобы определить прожарку и альфу
    /// </summary>
    private float spriteFloatValue
    {
        get
        {
            if (fryValue >= maxFryValue)
            {
                return PAN_TOTAL_STATES - 1;
            }
            else
            {
                // Maps 0–200 onto 0–11; for example, a fry value of 100 gives 5.5, so spriteIndex
                // is 5 and spriteAlpha is 0.5.
                return (fryValue * (PAN_TOTAL_STATES - 1)) / maxFryValue;
            }
        }
    }

    /// <summary>
    /// Прожарка для определения спрайта
    /// </summary>
    public int spriteIndex
    {
        get
        {
            return (int)spriteFloatValue;
        }
    }

    /// <summary>
    /// Альфа для спрайта
    /// </summary>
    public float spriteAlpha
    {
        get
        {
            if (fryValue >= maxFryValue)
            {
                return 0;
            }
            else
            {
                float spriteFloatVal = spriteFloatValue;
                return spriteFloatVal - (int)spriteFloatVal;
            }
        }
    }

    public bool overheat
    {
        get
        {
            if (overheatTimeStamp == null)
            {
                return false;
            }
            return overheatTimeStamp.isRunning;
        }
        set
        {
            // Only starts the timer. Setting false does nothing, and nothing happens before
            // StartFry has created the timer or while it already runs.
            if (value == true && overheat == false && overheatTimeStamp != null)
            {
                overheatTimeStamp.Start();
            }
        }
    }

    public float overheatDuration
    {
        get
        {
            // The live total while the overheat timer runs; once the timers are destroyed, or a
            // flip has started fresh ones, the time banked by StopFry.
            if (!overheat) { return _overheatDuration; }
            if (!overheatTimeStamp.isRunning) { return _overheatDuration; }
            return _overheatDuration + overheatTimeStamp.duration;
        }
    }

    public bool front
    {
        get
        {
            return _front;
        }
        set
        {
            _front = value;
        }
    }

    public void UpdateValue()
    {
        if (_fryValue <= maxFryValue)
        {
            // Recomputed on every call from the total banked and running time rather than
            // accumulated, then clamped to 200.
            float fryValue = fryDeltaValue(this.duration);
            if (fryValue >= maxFryValue)
            {
                _fryValue = maxFryValue;
            }
            else
            {
                _fryValue = fryValue;
            }
        }

        // At 170 or more the overheat timer starts, which raises later values through the overheat
        // penalty.
        if (_fryValue >= overheatFryZoneVal)
        {
            overheat = true;
        }
    }
}
