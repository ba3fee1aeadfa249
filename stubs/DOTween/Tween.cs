// Stand-in for DOTween (DG.Tweening): tweens and sequences advanced by the stand-in frame loop (FrameLoop.Update, scaled time).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object Target;
        internal float Duration;
        internal float Elapsed;
        internal bool IsPlaying = true;
        internal bool IsActive = true;
        internal bool IsComplete;
        internal Sequence Owner;
        internal TweenCallback OnCompleteCallback;
        internal TweenCallback OnUpdateCallback;
        private bool _started;

        // Captures start values the first time the tween is reached.
        internal abstract void Startup();

        // Applies the state at the given time (0..Duration).
        internal abstract void Apply(float time);

        // Moves the tween's clock to the given time; true once it has completed.
        internal bool Goto(float time)
        {
            if (!_started)
            {
                _started = true;
                Startup();
            }

            Elapsed = Math.Min(time, Duration);
            Apply(Elapsed);
            Invoke(OnUpdateCallback);
            if (Elapsed >= Duration && !IsComplete)
            {
                IsComplete = true;
                Invoke(OnCompleteCallback);
            }

            return IsComplete;
        }

        internal bool TargetDestroyed => Target is UnityEngine.Object o && o == null;

        private static void Invoke(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        // DOTween's default ease (Ease.OutQuad).
        internal static float DefaultEase(float p) => -p * (p - 2f);
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float start, Tween tween)> _items = new List<(float, Tween)>();

        internal Sequence()
        {
        }

        public Sequence Append(Tween t)
        {
            if (t == null) return this;
            t.Owner = this;
            _items.Add((Duration, t));
            Duration += t.Duration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            Duration += Math.Max(0f, interval);
            return this;
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float time)
        {
            foreach (var (start, tween) in _items)
            {
                if (time < start) break;
                if (tween.IsComplete || !tween.IsActive || tween.TargetDestroyed) continue;
                tween.Goto(time - start);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.OnCompleteCallback = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.OnUpdateCallback = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null) t.IsPlaying = true;
            return t;
        }
    }

    internal static class TweenManager
    {
        private static readonly List<Tween> Active = new List<Tween>();
        private static bool _hooked;

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!_hooked)
            {
                _hooked = true;
                FrameLoop.Update += Update;
            }

            Active.Add(tween);
            return tween;
        }

        private static void Update()
        {
            if (Active.Count == 0) return;
            float dt = Time.deltaTime;
            foreach (var tween in Active.ToArray())
            {
                // Nested tweens are driven by their sequence; killed or finished ones leave the list.
                if (!tween.IsActive || tween.Owner != null)
                {
                    Active.Remove(tween);
                    continue;
                }

                if (!tween.IsPlaying) continue;
                bool done;
                try
                {
                    done = tween.TargetDestroyed || tween.Goto(tween.Elapsed + dt);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("DOTween: tween killed after an error: " + e.Message);
                    done = true;
                }

                if (done)
                {
                    tween.IsActive = false;
                    Active.Remove(tween);
                }
            }
        }
    }
}

namespace DG.Tweening.Core
{
    public sealed class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        public T1 startValue;
        public T2 endValue;
        public TPlugOptions plugOptions;
        private readonly Func<T1, T2, float, T1> _lerp;

        internal TweenerCore(object target, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T1, T2, float, T1> lerp)
        {
            Target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            Duration = Math.Max(0f, duration);
            _lerp = lerp;
        }

        internal override void Startup()
        {
            startValue = getter();
        }

        internal override void Apply(float time)
        {
            float p = Duration > 0f ? time / Duration : 1f;
            setter(_lerp(startValue, endValue, DefaultEase(p)));
        }
    }
}
