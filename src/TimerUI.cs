/*
 * Shows a countdown-style mm:ss label driven by a TimeStamp taken from TimeStampManager when the
 * clip initializes and returned to it on destroy. StartTimer sets the duration, an optional speed
 * multiplier, a start value added to the display and an optional step the shown time is rounded
 * down to. OnUpdate polls the timestamp each frame and runs the completion callback once the real
 * time is reached. The blinking flag fades the label in and out with DOTween.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG;

public class TimerUI : ClipUI
{
	private Text textLabel;

	private Action onCompleteCallback;
   

	private float multiplier;
	private float initValue;
	private float duration;
	private int step;

    private TimeStamp timeStamp;
    private float realDuration;
    private bool _blinking;
    private Tween blinkTween;


    protected override void OnInit()
	{
		base.OnInit();

		textLabel = GetComponent<Text>();
        timeStamp = TimeStampManager.CreateTs();

    }

    /// <summary>
    /// Stops and starts the running timestamp again and puts back its paused state, then refreshes
    /// the label at once.
    /// </summary>
    void OnEnable()
    {
        if (isRunning)
        {
            bool isPaused = timeStamp.isPaused;
            timeStamp.Stop();
            timeStamp.Start();
            if (isPaused) timeStamp.Pause();
            UpdateTimer();
        }
    }

    protected override void OnDestroy()
	{
        base.OnDestroy();
        // Hands the timestamp back and nulls it, so isRunning reports false from then on.
        TimeStampManager.DestroyTs(timeStamp);
        timeStamp = null;
    }

	public void StartTimer(Action onCompleteCallback, float duration, float multiplier = 0, float initValue = 0, int step = 0)
    {
        if (isRunning)
        {
            Stop();
        }

        this.step = step;
        this.initValue = initValue;
		this.multiplier = multiplier;
		this.onCompleteCallback = onCompleteCallback;
        this.duration = duration;

        // A multiplier of 0 or less means real time. A duration of 60 with multiplier 2 completes
        // after 30 real seconds, while timePassed still counts up to 60.
        realDuration = multiplier > 0 ? duration / multiplier : duration;

        timeStamp.Start();
        UpdateTimer();
    }

	public void Stop()
	{
        if (isRunning)
        {
            timeStamp.Stop();
        }
    }

	public void Reset()
	{
		Stop();
		UpdateTimer();
	}

	private void UpdateTimer()
	{
        // Stop comes before the callback, so the timer is no longer running and OnUpdate will not
        // fire the callback again.
        if (timeStamp.duration >= realDuration)
        {
            Stop();
            if (onCompleteCallback != null) onCompleteCallback();
        }
   
		UpdateGuiValue();
	}

	private void UpdateGuiValue()
	{
		if (textLabel != null)
		{
			float time = 0;

			// Shown time is capped at duration, then shifted by initValue.
			if (timePassed < duration)
			{
				time = timePassed + initValue;
			}
			else
			{
				time = duration + initValue;
			}

			// Rounds down to a multiple of step, but only above initValue. With step 5, 13.2
			// becomes 10; the starting value is shown as is.
			if (step > 0 && time > initValue && time % step != 0)
			{
				time -= time % step;
			}

			// 125 seconds gives minutes 2 and seconds 5, shown as "02:05".
			float minutes = (int) (time / 60);
			int seconds = (int) (time - minutes*60);

			string minutesTextLabel = string.Empty;
	
			if (minutes < 10) minutesTextLabel += "0";
			minutesTextLabel += minutes.ToString();

			string secondsTextLabel = string.Empty;

            if (seconds < 10) secondsTextLabel += "0";
			secondsTextLabel += seconds.ToString();

			textLabel.text = minutesTextLabel + ":" + secondsTextLabel;
		}
	}

    public float timePassed
    {
        get
        {
            if (multiplier > 0)
            {
                return timeStamp.duration * multiplier;
            }
            else
            {
                return timeStamp.duration;
            }
        }
    }

    public bool isRunning
    {
        get
        {
            if (timeStamp != null)
            {
                return timeStamp.isRunning;
            }
            else
            {
                return false;
            }
        }
    }

    public bool blinking
    {
        get
        {
            return _blinking;
        }
       set
       {
            // Acts only on a change, and only once the label exists; turning it on starts the fade
            // chain, turning it off stops it.
            if (blinking != value)
            {
                _blinking = value;
                if (textLabel != null)
                {
                    OnHalfBlink();
                }
            }
        }

    }

    private void OnHalfBlink()
    {
        // Each fade of 0.4 seconds chains the next one until blinking is turned off, which
        // restores full alpha. A fade still running is dropped, so only one chain runs.
        if (blinkTween != null) blinkTween.Kill();
        if (_blinking)
        {
            if (textLabel.color.a == 0f)
            {
                blinkTween = DOTween.ToAlpha(() => textLabel.color, x => textLabel.color = x, 1f, 0.4f).OnComplete(OnHalfBlink);
            }
            else
            {
                blinkTween = DOTween.ToAlpha(() => textLabel.color, x => textLabel.color = x, 0f, 0.4f).OnComplete(OnHalfBlink);
            }
        }
        else
        {
            Color color = textLabel.color;
            color.a = 1;
            textLabel.color = color;
        }
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        // Polls only while running and not paused, so a finished or stopped timer no longer
        // triggers the callback.
        if (isRunning && !timeStamp.isPaused)
        {
            UpdateTimer();
        }
    }

    public float totalDuration
    {
        get { return duration; }
    }

    /// <summary>
    /// Passes straight to the timestamp, so it needs OnInit to have created one.
    /// </summary>
    public bool pause 
    {
        get { return timeStamp.isPaused; }
        set
        {
            if (value == true)
            {
                timeStamp.Pause();
            }
            else
            {
                timeStamp.UnPause();
            }
        }
    }
}
