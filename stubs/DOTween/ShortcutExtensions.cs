// Stand-in for DOTween's shortcut extension methods (DO* on Transform, RectTransform, CanvasGroup) and DOVirtual (the plug-in can't be had here).
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Moves take a snapping flag (whole values in between); only the end value is set here, so it changes nothing.</summary>
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Duration is ignored: the Tweener constructor applies progress 1 at once, so the target
        /// jumps to endValue, where DOTween animates it over duration seconds; the same holds for
        /// every shortcut below.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = target.position;
            return new Tweener(target, p => target.position = Vector3.LerpUnclamped(start, endValue, p));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = target.position.x;
            return new Tweener(target, p => { Vector3 v = target.position; v.x = Mathf.LerpUnclamped(start, endValue, p); target.position = v; });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = target.position.y;
            return new Tweener(target, p => { Vector3 v = target.position; v.y = Mathf.LerpUnclamped(start, endValue, p); target.position = v; });
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = target.position.z;
            return new Tweener(target, p => { Vector3 v = target.position; v.z = Mathf.LerpUnclamped(start, endValue, p); target.position = v; });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = target.localPosition.x;
            return new Tweener(target, p => { Vector3 v = target.localPosition; v.x = Mathf.LerpUnclamped(start, endValue, p); target.localPosition = v; });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = target.localPosition.y;
            return new Tweener(target, p => { Vector3 v = target.localPosition; v.y = Mathf.LerpUnclamped(start, endValue, p); target.localPosition = v; });
        }

        /// <summary>Moves the local position by the given amount.</summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 start = target.localPosition;
            return new Tweener(target, p => target.localPosition = start + byValue * p);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion start = target.localRotation;
            Quaternion end = Quaternion.Euler(endValue);
            return new Tweener(target, p => target.localRotation = p >= 1f ? end : (p <= 0f ? start : Quaternion.Slerp(start, end, p)));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return new Tweener(target, p => target.localScale = Vector3.LerpUnclamped(start, endValue, p));
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float start = target.anchoredPosition.x;
            return new Tweener(target, p => { Vector2 v = target.anchoredPosition; v.x = Mathf.LerpUnclamped(start, endValue, p); target.anchoredPosition = v; });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = target.alpha;
            return new Tweener(target, p => target.alpha = Mathf.LerpUnclamped(start, endValue, p));
        }

        /// <summary>Pauses the target's looping tweens (their value already stands still); returns how many.</summary>
        public static int DOPause(this Component target)
        {
            // Only counts looping tweens and stops nothing; DOTween pauses every playing tween of
            // the target and returns that count.
            return Tween.CountFor(target);
        }

        /// <summary>Puts the start value of the target's looping tweens back and ends them; returns how many.</summary>
        public static int DORewind(this Component target)
        {
            // Only looping tweens are rewound; tweens already finished here keep their end value,
            // whereas DOTween rewinds every tween of the target.
            return Tween.RewindFor(target);
        }
    }

    public static class DOVirtual
    {
        /// <summary>Calls onVirtualUpdate once, with the end value.</summary>
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return new Tweener(null, p => onVirtualUpdate(Mathf.LerpUnclamped(from, to, p)));
        }
    }
}
