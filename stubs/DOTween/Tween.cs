// Stand-in for DOTween's Tween, Tweener, TweenCallback, Ease and LoopType (the plug-in can't be had here).
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        Linear,
        InCirc,
        OutCirc
    }

    public enum LoopType
    {
        Yoyo
    }

    /// <summary>
    /// A tween that does not play over time: it sets its end value as soon as it is made and counts
    /// as complete, so OnComplete callbacks run at once. A tween set to loop for ever never
    /// completes; it stays registered with its target until DORewind puts the start value back.
    /// </summary>
    public abstract class Tween
    {
        private static readonly List<Tween> looping = new List<Tween>();

        internal object target;
        private readonly Action<float> apply;
        private bool complete;

        internal Tween(object target, Action<float> apply)
        {
            this.target = target;
            this.apply = apply;
            apply(1f);
            complete = true;
        }

        internal void SetLoopsInternal(int loops, LoopType loopType)
        {
            if (loops < 0)
            {
                complete = false;
                if (!looping.Contains(this))
                {
                    looping.Add(this);
                }
            }
            else if (loopType == LoopType.Yoyo && loops % 2 == 0 && loops > 0)
            {
                // An even number of yoyo legs ends where the tween started.
                apply(0f);
            }
        }

        internal void OnCompleteInternal(TweenCallback action)
        {
            if (complete && action != null)
            {
                action();
            }
        }

        internal static int CountFor(object target)
        {
            looping.RemoveAll(t => t.target is UnityEngine.Object o && o == null);
            return looping.FindAll(t => ReferenceEquals(t.target, target)).Count;
        }

        internal static int RewindFor(object target)
        {
            List<Tween> found = looping.FindAll(t => ReferenceEquals(t.target, target));
            foreach (Tween tween in found)
            {
                looping.Remove(tween);
                tween.apply(0f);
            }
            return found.Count;
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(object target, Action<float> apply) : base(target, apply)
        {
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.OnCompleteInternal(action);
            return t;
        }

        /// <summary>Easing shapes the way between the values, not the end value, so it changes nothing here.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.SetLoopsInternal(loops, loopType);
            return t;
        }

        /// <summary>The end value is set at once, so a delay changes nothing here.</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            return t;
        }
    }
}
