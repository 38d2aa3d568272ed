// Stand-in for DOTween (DG.Tweening): the tweens, sequences and delayed calls the game uses, run each frame by a hidden "[DOTween]" object.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// Only these three eases exist in this stub; DOTween offers many more.
    /// </summary>
    public enum Ease { Linear, InOutSine, OutQuad }

    public class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad; // DOTween's default
        internal bool independentUpdate;
        internal Object target;
        internal TweenCallback onComplete;

        internal Tween(float duration, Object target)
        {
            this.duration = duration;
            this.target = target;
            DOTweenComponent.Add(this);
        }

        internal virtual bool TargetGone()
        {
            return (object)target != null && target == null;
        }

        internal virtual void Apply(float t) { }

        internal float Eased(float t)
        {
            switch (ease)
            {
                case Ease.InOutSine: return (1 - Mathf.Cos(Mathf.PI * t)) / 2;
                case Ease.OutQuad: return t * (2 - t);
                default: return t;
            }
        }

        // Advances the tween by dt; an ended tween leaves the driver before its callback runs.
        internal void Step(float dt)
        {
            if (TargetGone())
            {
                DOTweenComponent.Remove(this);
                return;
            }
            elapsed += dt;
            bool end = duration <= 0 || loops >= 0 && elapsed >= duration * loops;
            int loop = end ? Math.Max(loops, 1) - 1 : (int)(elapsed / duration);
            float t = end ? 1 : elapsed / duration - loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1 - t;
            }
            Apply(Eased(t));
            if (end)
            {
                DOTweenComponent.Remove(this);
                if (onComplete != null)
                {
                    onComplete();
                }
            }
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float>> start;
        Action<float> set;

        // start reads the value to begin from when the tween first plays and gives the setter for progress t.
        internal Tweener(Object target, float duration, Func<Action<float>> start) : base(duration, target)
        {
            this.start = start;
        }

        // A tween whose target is missing or destroyed is killed.
        internal override bool TargetGone()
        {
            return target == null;
        }

        internal override void Apply(float t)
        {
            if (set == null)
            {
                set = start();
            }
            set(t);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();

        internal Sequence() : base(0, null)
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            DOTweenComponent.Remove(t);
            parts.Add(t);
            duration += t.duration;
            return this;
        }

        internal override bool TargetGone()
        {
            return parts.Exists(p => p.TargetGone());
        }

        // Plays the parts up to progress t: those before it to their end, the current one partly.
        internal override void Apply(float t)
        {
            float at = t * duration;
            foreach (Tween part in parts)
            {
                if (at < 0)
                {
                    break;
                }
                part.Apply(part.Eased(part.duration > 0 ? Mathf.Min(at / part.duration, 1) : 1));
                at -= part.duration;
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tween t = new Tween(delay, null);
            t.onComplete = callback;
            t.independentUpdate = ignoreTimeScale;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color from = target.color;
                return t => target.color = Color.Lerp(from, endValue, t);
            });
        }

        public static Tweener DOColor(this Light target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color from = target.color;
                return t => target.color = Color.Lerp(from, endValue, t);
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.position;
                return t => target.position = Vector3.Lerp(from, endValue, t);
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Quaternion from = target.rotation, to = Quaternion.Euler(endValue);
                return t => target.rotation = Quaternion.Slerp(from, to, t);
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }
    }

    // The hidden driver: it owns the live tweens, so an engine reset (which destroys it) drops them.
    internal class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent driver;
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (driver == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            driver.tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            if (driver != null)
            {
                driver.tweens.Remove(t);
            }
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                t.Step(t.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            }
        }
    }
}
