// Stand-in for the DOTween plug-in (DG.Tweening): linear tweens of a transform's scale, local
// position and anchored position, run once a frame by the engine stand-in in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutBack, InOutBack }

    public delegate void TweenCallback();

    /// <summary>Starts from the value at its first frame and reaches its end value after its duration.</summary>
    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();

        internal Transform target;
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Vector3 start, end;
        internal float duration, elapsed;
        internal bool begun;
        internal TweenCallback onComplete;

        static Tween()
        {
            Host.frameHooks.Add(UpdateAll);
        }

        internal static T Run<T>(T tween) where T : Tween
        {
            running.Add(tween);
            return tween;
        }

        internal static void Kill(Component target, bool complete)
        {
            foreach (Tween tween in running.ToArray())
            {
                if (tween.target != target) continue;
                running.Remove(tween);
                // Completing sets the end value and runs OnComplete, as a finished tween does.
                if (!complete) continue;
                tween.set(tween.end);
                tween.onComplete?.Invoke();
            }
        }

        static void UpdateAll()
        {
            foreach (Tween tween in running.ToArray())
            {
                // A tween whose target is destroyed is dropped.
                if (!tween.target) { running.Remove(tween); continue; }
                if (!tween.begun) { tween.start = tween.get(); tween.begun = true; }
                tween.elapsed += Time.deltaTime;
                float t = tween.duration <= 0 ? 1 : Math.Min(1, tween.elapsed / tween.duration);
                tween.set(Vector3.Lerp(tween.start, tween.end, t));
                if (t < 1) continue;
                running.Remove(tween);
                try { tween.onComplete?.Invoke(); }
                catch (Exception e) { Console.Error.WriteLine("[error] tween: " + e); }
            }
        }
    }

    public class Tweener : Tween { }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => Tween.Run(new Tweener { target = target, get = () => target.localScale, set = v => target.localScale = v, end = new Vector3(endValue, endValue, endValue), duration = duration });

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
            => Tween.Run(new Tweener { target = target, get = () => target.localPosition, set = v => target.localPosition = v, end = endValue, duration = duration });

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => Tween.Run(new Tweener { target = target, get = () => target.anchoredPosition, set = v => target.anchoredPosition = v, end = endValue, duration = duration });

        /// <summary>Stops the target's tweens; complete first finishes each one.</summary>
        public static void DOKill(this Component target, bool complete = false) => Tween.Kill(target, complete);
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>Every tween runs linearly here.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
