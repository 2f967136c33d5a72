// Stand-in for DG.Tweening (DOTween, a third-party tween library, not available here): tweens advanced by the
// frame loop by Time.deltaTime, with ease, delay, loops, From, OnComplete and Kill. A tween whose target is
// destroyed is killed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Incremental is accepted but is stepped like Restart in this stub, unlike DOTween, where each
    /// Incremental loop adds the tween's change on top of the last loop.
    /// </summary>
    public enum LoopType { Restart, Yoyo, Incremental }

    /// <summary>
    /// The Flash, InFlash, OutFlash and InOutFlash eases of DOTween are missing from this stub's
    /// enum.
    /// </summary>
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc,
        InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
    }

    /// <summary>
    /// This stub's Tween has no pause, play, rewind or OnUpdate members, all of which DOTween's
    /// Tween has.
    /// </summary>
    public class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool killed, started, isFrom;
        internal Action startup;          // takes the start value
        internal Action<float> apply;     // sets the target at an eased fraction

        public bool IsActive() => !killed;
        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete) { Start(); apply(loops > 0 && loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1); }
            killed = true;
            if (complete) Complete();
        }
        internal void Start() { if (!started) { started = true; startup(); } }
        internal void Complete()
        {
            if (onComplete == null) return;
            try { onComplete(); } catch (Exception e) { Debug.LogException(e); }
        }

        // Advances by dt; false once finished.
        internal bool Step(float dt)
        {
            if (killed) return false;
            if (target is UnityEngine.Object o && o == null) { killed = true; return false; }
            elapsed += dt;
            if (elapsed < delay - 1e-6f) return true;
            Start();
            float t = elapsed - delay;
            if (duration <= 0 || (loops >= 0 && t >= duration * Math.Max(loops, 1) - 1e-6f))
            {
                int n = Math.Max(loops, 1);
                apply(loopType == LoopType.Yoyo && n % 2 == 0 ? 0 : 1);
                killed = true;
                Complete();
                return false;
            }
            int loop = (int)(t / duration);
            float frac = (t - loop * duration) / duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) frac = 1 - frac;
            apply(Evaluate(ease, frac));
            return true;
        }

        internal static float Evaluate(Ease e, float t)
        {
            const float c1 = 1.70158f, c2 = c1 * 1.525f, c3 = c1 + 1, c4 = 2 * Mathf.PI / 3, c5 = 2 * Mathf.PI / 4.5f;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.Unset: case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - Mathf.Pow(-2 * t + 2, 2) / 2;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - Mathf.Pow(1 - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 3) / 2;
                case Ease.InQuart: return Mathf.Pow(t, 4);
                case Ease.OutQuart: return 1 - Mathf.Pow(1 - t, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8 * Mathf.Pow(t, 4) : 1 - Mathf.Pow(-2 * t + 2, 4) / 2;
                case Ease.InQuint: return Mathf.Pow(t, 5);
                case Ease.OutQuint: return 1 - Mathf.Pow(1 - t, 5);
                case Ease.InOutQuint: return t < 0.5f ? 16 * Mathf.Pow(t, 5) : 1 - Mathf.Pow(-2 * t + 2, 5) / 2;
                case Ease.InExpo: return t == 0 ? 0 : Mathf.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t == 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
                case Ease.InOutExpo: return t == 0 ? 0 : t == 1 ? 1 : t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : (2 - Mathf.Pow(2, -20 * t + 10)) / 2;
                case Ease.InCirc: return 1 - Mathf.Sqrt(1 - t * t);
                case Ease.OutCirc: return Mathf.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc: return t < 0.5f ? (1 - Mathf.Sqrt(1 - 4 * t * t)) / 2 : (Mathf.Sqrt(1 - Mathf.Pow(-2 * t + 2, 2)) + 1) / 2;
                case Ease.InElastic: return t == 0 ? 0 : t == 1 ? 1 : -Mathf.Pow(2, 10 * t - 10) * Mathf.Sin((t * 10 - 10.75f) * c4);
                case Ease.OutElastic: return t == 0 ? 0 : t == 1 ? 1 : Mathf.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * c4) + 1;
                case Ease.InOutElastic:
                    return t == 0 ? 0 : t == 1 ? 1 : t < 0.5f ? -(Mathf.Pow(2, 20 * t - 10) * Mathf.Sin((20 * t - 11.125f) * c5)) / 2
                        : Mathf.Pow(2, -20 * t + 10) * Mathf.Sin((20 * t - 11.125f) * c5) / 2 + 1;
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.OutBack: return 1 + c3 * Mathf.Pow(t - 1, 3) + c1 * Mathf.Pow(t - 1, 2);
                case Ease.InOutBack: return t < 0.5f ? Mathf.Pow(2 * t, 2) * ((c2 + 1) * 2 * t - c2) / 2 : (Mathf.Pow(2 * t - 2, 2) * ((c2 + 1) * (t * 2 - 2) + c2) + 2) / 2;
                case Ease.InBounce: return 1 - Bounce(1 - t);
                case Ease.OutBounce: return Bounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
                default: return t;
            }
        }
        static float Bounce(float t)
        {
            const float n1 = 7.5625f, d1 = 2.75f;
            if (t < 1 / d1) return n1 * t * t;
            if (t < 2 / d1) { t -= 1.5f / d1; return n1 * t * t + 0.75f; }
            if (t < 2.5f / d1) { t -= 2.25f / d1; return n1 * t * t + 0.9375f; }
            t -= 2.625f / d1; return n1 * t * t + 0.984375f;
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();

        // A tween of a value read by get and written by set, from its value at start (after the delay) to end.
        internal static Tweener To<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            var tw = new Tweener { target = target, duration = duration };
            T from = default, to = end;
            tw.startup = () => { from = get(); if (tw.isFrom) { to = from; from = end; } };
            tw.apply = f => set(lerp(from, to, f));
            active.Add(tw);
            return tw;
        }
        internal static void Step(float dt)
        {
            foreach (var tw in active.ToArray()) if (!tw.Step(dt)) active.Remove(tw);
        }
        internal static void Reset() => active.Clear();

        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            foreach (var tw in active.ToArray()) if (Equals(tw.target, target) && !tw.killed) { tw.Kill(complete); n++; }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Only the plain SetEase is here; DOTween also has overloads taking an overshoot, an
        /// amplitude and period, an AnimationCurve or a custom ease function.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        // Jumps the target to the given end value now and tweens back to where it was.
        public static T From<T>(this T t) where T : Tween
        {
            if (t.started) return t;
            t.isFrom = true; t.Start(); t.apply(0);
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 L3(Vector3 a, Vector3 b, float f) => Vector3.LerpUnclamped(a, b, f);
        static float Lf(float a, float b, float f) => a + (b - a) * f;

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
            => DOTween.To(t, () => t.localScale, v => t.localScale = v, endValue, duration, L3);
        public static Tweener DOScale(this Transform t, float endValue, float duration) => DOScale(t, Vector3.one * endValue, duration);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
            => DOTween.To(t, () => t.localPosition, v => t.localPosition = snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v, endValue, duration, L3);
        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
            => DOTween.To(t, () => t.anchoredPosition, v => t.anchoredPosition = snapping ? new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)) : v,
                endValue, duration, (a, b, f) => a + (b - a) * f);
        public static Tweener DOFieldOfView(this Camera c, float endValue, float duration)
            => DOTween.To(c, () => c.fieldOfView, v => c.fieldOfView = v, endValue, duration, Lf);
        public static Tweener DOFade(this Graphic g, float endValue, float duration)
            => DOTween.To(g, () => g.color.a, a => { var col = g.color; col.a = a; g.color = col; }, endValue, duration, Lf);
    }
}
