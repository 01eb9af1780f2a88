/*
 * Measures elapsed real time, unaffected by time scale, minus the time spent paused. TimeStamp
 * holds one timer, and TimeStampManager keeps a static list so one application-wide pause reaches
 * every system-pausable stamp. Each stamp has two separate pause flags, a user pause and a system
 * pause. A pause interval starts when the first flag is set and is added to the paused total only
 * when both are cleared. Stamps made through CreateTs are registered and pick up an active system
 * pause; DestroyTs removes them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 可暂停的时间戳类
/// </summary>
public class TimeStamp
{
    private bool _isRunning = false;    //是否在计时
    private bool sysPausable = false;   //是否可被系统暂停
    private float initTs = 0;
    private bool paused = false;
    /// <summary>
    /// Real time at which the current pause interval began, shared by both pause kinds.
    /// </summary>
    private float pauseInitTs = 0;
    private float _pauseDuration = 0;
    private bool sysPaused = false;
    private float _duration = 0;

    /// <summary>
    /// 参数决定是否可被系统暂停
    /// </summary>
    /// <param name="sysPausable"></param>
    public TimeStamp(bool sysPausable)
    {
        this.sysPausable = sysPausable;
    }

    /// <summary>
    /// 时间清零并开始计时
    /// </summary>
    public void Start()
    {
        _duration = 0;
        _isRunning = true;
        pauseInitTs = 0;
        _pauseDuration = 0;
        initTs = Time.realtimeSinceStartup;
        // A stamp created during a system pause starts already paused, so its pause interval
        // begins at the start time rather than at zero.
        if (isPaused)
        {
            pauseInitTs = Time.realtimeSinceStartup;
        }
    }

    public void Stop()
    {
        // The snapshot must be taken before the flags are cleared, because duration reads
        // isRunning and the live pause total.
        _duration = duration;
        paused = sysPaused = _isRunning = false;
        initTs = pauseInitTs = 0;
    }

    /// <summary>
    /// 查询是否暂停或者系统暂停
    /// </summary>
    public bool isPaused
    {
        get
        {
            return paused || sysPaused;
        }
    }
    /// <summary>
    /// 暂停已启动的计时
    /// </summary>
    public void Pause()
    {
        if (isRunning)
        {
            if (!isPaused)
            {
                pauseInitTs = Time.realtimeSinceStartup;
            }
            paused = true;
        }
    }
    /// <summary>
    /// 系统暂停已启动的计时
    /// </summary>
    public void SystemPause()
    {
        // Unlike Pause, this does not require isRunning, so CreateTs can pause a stamp before
        // Start.
        if (!isPaused)
        {
            pauseInitTs = Time.realtimeSinceStartup;
        }
        sysPaused = true;
    }
    /// <summary>
    /// 恢复已暂停的计时
    /// </summary>
    public void UnPause()
    {
        if (paused)
        {
            // Example: Start at 10, Pause at 12, SystemPause at 13. UnPause at 14 adds nothing
            // because the system pause is still active. SystemUnPause at 16 adds 16-12=4, so
            // duration at 20 is 20-10-4=6.
            if (!sysPaused)
            {
                _pauseDuration += Time.realtimeSinceStartup - pauseInitTs;
                pauseInitTs = 0;
            }
            paused = false;
        }
    }
    /// <summary>
    /// 系统恢复已暂停的计时
    /// </summary>
    public void SystemUnPause()
    {
        if (sysPaused)
        {
            if (!paused)
            {
                _pauseDuration += Time.realtimeSinceStartup - pauseInitTs;
                pauseInitTs = 0;
            }
            sysPaused = false;
        }
    }

    public bool isPausable
    {
        get { return sysPausable; }
    }
    /// <summary>
    /// 是否在计时
    /// </summary>
    public bool isRunning { get { return _isRunning; } }
    /// <summary>
    /// 暂停总时长
    /// </summary>
    private float pauseDuration
    {
        get
        {
            float duration = _pauseDuration;
            if (isPaused)
            {
                // Counts the pause still in progress, so duration stays frozen while paused.
                duration += Time.realtimeSinceStartup - pauseInitTs;
            }
            return duration;
        }
    }
    /// <summary>
    /// 计时中或最后一次计时间隔时长
    /// </summary>
    public float duration
    {
        get
        {
            if (isRunning)
                return Time.realtimeSinceStartup - initTs - pauseDuration;
            else
                return _duration;
        }
    }
}


public class TimeStampManager
{

    public static TimeStampManager instance;

    public TimeStampManager()
    {
    }

    private static List<TimeStamp> timeStampList = new List<TimeStamp>();
    /// <summary>
    /// Global system-pause state; it makes SysPause and SysUnPause idempotent and tells CreateTs
    /// whether new stamps start paused.
    /// </summary>
    static bool _paused = false;

    /// <summary>
    /// 清空所有创建过的时间戳
    /// </summary>
    public static void Clear()
    {
        // This does not reset _paused, so stamps created after Clear still follow the current
        // system-pause state.
        timeStampList.Clear();
    }

    public static void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            SysPause();
        }
        else
        {
            SysUnPause();
        }
    }

    /// <summary>
    /// 创建时间戳
    /// </summary>
    /// <param name="pauseble">是否可被系统暂停</param>
    /// <returns></returns>
    public static TimeStamp CreateTs(bool pauseble = true)
    {
        TimeStamp ts = new TimeStamp(pauseble);
        if (_paused && pauseble)
        {
            ts.SystemPause();
        }
        timeStampList.Add(ts);
        return ts;
    }

    /// <summary>
    /// 销毁一个时间戳
    /// </summary>
    /// <param name="ts"></param>
    public static void DestroyTs(TimeStamp ts)
    {
        // Stamps that are never destroyed stay referenced by the static list until Clear.
        timeStampList.Remove(ts);
    }

    /// <summary>
    /// 暂停所有可暂停的时间戳
    /// </summary>
    public static void SysPause()
    {
        if (!_paused)
        {
            for (int i = 0; i < timeStampList.Count; i++)
            {
                if (timeStampList[i].isPausable)
                {
                    timeStampList[i].SystemPause();
                }
            }
            _paused = true;
        }
    }


    public static void SysUnPause()
    {
        if (_paused)
        {
            for (int i = 0; i < timeStampList.Count; i++)
            {
                if (timeStampList[i].isPausable)
                {
                    timeStampList[i].SystemUnPause();
                }
            }
            _paused = false;
        }
    }
}
