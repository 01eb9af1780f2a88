// Stand-in for the DOTween tween library (DG.Tweening). Tweens run on the engine stand-in's clock:
// each one starts at the next frame, takes its start value when it starts, moves linearly to its
// end value and then calls OnComplete. Sequences place tweens one after another (Append) or at a
// time (Insert). Complete jumps to the end, Kill drops a tween, Pause and Play hold and resume it.
// A tween of a destroyed transform is dropped.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    public abstract class Tween
    {
        internal TweenCallback onComplete;
        internal float elapsed;
        internal bool started;
        internal bool completed;
        internal bool killed;
        internal bool paused;
        internal bool nested;
        internal UnityEngine.Object target;

        /// <summary>
        /// includeLoops is ignored, as nothing here loops; in DOTween, true multiplies the duration
        /// by the loop count.
        /// </summary>
        public abstract float Duration(bool includeLoops = true);

        internal virtual void Begin()
        {
        }

        internal abstract void Apply(float time);

        // Moves the tween to a time, starting it on the way and completing it at its end.
        internal void Goto(float time)
        {
            if (completed || killed)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Begin();
            }
            elapsed = Math.Min(time, Duration());
            Apply(elapsed);
            if (elapsed >= Duration())
            {
                completed = true;
                onComplete?.Invoke();
            }
        }

        public void Kill()
        {
            killed = true;
        }

        public void Complete()
        {
            if (!killed && !completed)
            {
                Goto(Duration());
            }
            killed = true;
        }

        /// <summary>
        /// Pause and Play return nothing here, while DOTween's versions return the tween so that
        /// calls can be chained.
        /// </summary>
        public void Pause()
        {
            paused = true;
        }

        public void Play()
        {
            paused = false;
        }

        public bool IsPlaying()
        {
            return !paused && !completed && !killed;
        }

        public bool IsComplete()
        {
            return completed;
        }

        internal bool IsActive()
        {
            return !completed && !killed;
        }
    }

    public class Tweener : Tween
    {
        private readonly float duration;
        private readonly Func<Action<float>> begin;
        private Action<float> apply;

        internal Tweener(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
        }

        public override float Duration(bool includeLoops = true)
        {
            return duration;
        }

        internal override void Begin()
        {
            apply = begin();
        }

        internal override void Apply(float time)
        {
            if (target is Transform && !target)
            {
                killed = true;
                return;
            }
            // Progress maps to the value linearly here, whereas DOTween eases with OutQuad by
            // default unless another ease is set.
            apply?.Invoke(duration <= 0 ? 1f : time / duration);
        }
    }

    public class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        public override float Duration(bool includeLoops = true)
        {
            return items.Count == 0 ? 0 : items.Max(i => i.Key + i.Value.Duration());
        }

        public Sequence Append(Tween tween)
        {
            return Insert(Duration(), tween);
        }

        public Sequence Insert(float atPosition, Tween tween)
        {
            tween.nested = true;
            items.Add(new KeyValuePair<float, Tween>(atPosition, tween));
            return this;
        }

        // Nested tweens run in the order of their start times, each from when the sequence
        // reaches it.
        internal override void Apply(float time)
        {
            foreach (KeyValuePair<float, Tween> item in items.OrderBy(i => i.Key).ToList())
            {
                if (time >= item.Key && !killed)
                {
                    item.Value.Goto(time - item.Key);
                }
            }
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            EngineHost.frameUpdate += Update;
            EngineHost.reset += KillAll;
        }

        /// <summary>
        /// Does nothing here; DOTween's Init sets up its engine and settings, which tweens
        /// otherwise do on first use.
        /// </summary>
        public static void Init()
        {
        }

        public static void KillAll()
        {
            foreach (Tween tween in tweens)
            {
                tween.killed = true;
            }
            tweens.Clear();
        }

        private static void Update(float dt)
        {
            foreach (Tween tween in tweens.ToList())
            {
                if (tween.nested || !tween.IsActive())
                {
                    tweens.Remove(tween);
                }
                else if (!tween.paused)
                {
                    tween.Goto(tween.started ? tween.elapsed + dt : dt);
                }
            }
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new Tweener(duration, () =>
            {
                float start = getter();
                return t => setter(start + (endValue - start) * t);
            }));
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Add(new Tweener(duration, () => t => setter(startValue + (endValue - startValue) * t)));
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Add(new Tweener(duration, () =>
            {
                float start = getter().a;
                return t =>
                {
                    Color c = getter();
                    c.a = start + (endValue - start) * t;
                    setter(c);
                };
            }));
        }
    }

    public static class DOVirtual
    {
        /// <summary>
        /// ignoreTimeScale is not read here; in DOTween, true makes the delay count unscaled time.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Add(new Tweener(delay, () => null)).OnComplete(callback);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        private static Tweener Move(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
        {
            Tweener tween = DOTween.Add(new Tweener(duration, () =>
            {
                Vector3 start = get();
                Vector3 to = end(start);
                return t => set(start + (to - start) * t);
            }));
            tween.target = target;
            return tween;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, duration, () => target.localScale, v => target.localScale = v, s => endValue);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Move(target, duration, () => target.localScale, v => target.localScale = v, s => new Vector3(endValue, s.y, s.z));
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Move(target, duration, () => target.localScale, v => target.localScale = v, s => new Vector3(s.x, endValue, s.z));
        }

        /// <summary>
        /// snapping is ignored here and by DOLocalMove, DOLocalMoveX and DOLocalMoveY; in DOTween,
        /// true rounds the moved values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Move(target, duration, () => target.position, v => target.position = v, s => endValue);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Move(target, duration, () => target.localPosition, v => target.localPosition = v, s => endValue);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Move(target, duration, () => target.localPosition, v => target.localPosition = v, s => new Vector3(endValue, s.y, s.z));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Move(target, duration, () => target.localPosition, v => target.localPosition = v, s => new Vector3(s.x, endValue, s.z));
        }
    }
}
