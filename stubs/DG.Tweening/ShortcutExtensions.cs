// Stand-in for the DOTween plug-in (DG.Tweening): the DO... shortcuts on transforms, UI images, sprite
// renderers and materials, and DOKill. Each makes a tween that runs from the value at its start.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(target, () => target.position, v => target.position = v, endValue, duration, (a, b, p) => Snap(LerpVector(a, b, p), snapping));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, () => target.position.y, y =>
            {
                Vector3 p = target.position;
                p.y = y;
                target.position = p;
            }, endValue, duration, (a, b, p) => Snap(LerpFloat(a, b, p), snapping));
        }

        /// <summary>Tweens eulerAngles: Fast takes the shorter way round, FastBeyond360 the literal angles, the AxisAdd modes add endValue to the start.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = default;
            Vector3 end = default;
            Tweener t = new Tweener(target, duration, () =>
            {
                start = target.eulerAngles;
                end = RotateEnd(start, endValue, mode);
            }, p => target.eulerAngles = p == 1 && mode == RotateMode.Fast ? endValue : LerpVector(start, end, p));
            return TweenRunner.Add(t);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration, LerpVector);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localScale.x, x =>
            {
                Vector3 s = target.localScale;
                s.x = x;
                target.localScale = s;
            }, endValue, duration, LerpFloat);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localScale.y, y =>
            {
                Vector3 s = target.localScale;
                s.y = y;
                target.localScale = s;
            }, endValue, duration, LerpFloat);
        }

        public static Tweener DOScaleZ(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localScale.z, z =>
            {
                Vector3 s = target.localScale;
                s.z = z;
                target.localScale = s;
            }, endValue, duration, LerpFloat);
        }

        /// <summary>Kills the tweens made on this target (completing them, with OnComplete, when complete is true); returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenRunner.Kill(target, complete);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return To(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration, LerpFloat);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return To(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration, LerpFloat);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, () => target.anchoredPosition.x, x =>
            {
                Vector2 p = target.anchoredPosition;
                p.x = x;
                target.anchoredPosition = p;
            }, endValue, duration, (a, b, p) => Snap(LerpFloat(a, b, p), snapping));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, () => target.anchoredPosition.y, y =>
            {
                Vector2 p = target.anchoredPosition;
                p.y = y;
                target.anchoredPosition = p;
            }, endValue, duration, (a, b, p) => Snap(LerpFloat(a, b, p), snapping));
        }

        public static Tweener DOColor(this Material target, Color endValue, string property, float duration)
        {
            return To(target, () => target.GetColor(property), c => target.SetColor(property, c), endValue, duration, LerpColor);
        }

        /// <summary>A tween of any value: start is read when it starts, then set to lerp(start, end, position) each step.</summary>
        internal static Tweener To<T>(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            T start = default;
            return TweenRunner.Add(new Tweener(target, duration, () => start = getter(), p => setter(lerp(start, endValue, p))));
        }

        // Unclamped, so that Incremental loops carry on past the end value.
        private static float LerpFloat(float a, float b, float p) => a + (b - a) * p;

        internal static Vector3 LerpVector(Vector3 a, Vector3 b, float p) => a + (b - a) * p;

        private static Color LerpColor(Color a, Color b, float p)
        {
            return new Color(LerpFloat(a.r, b.r, p), LerpFloat(a.g, b.g, p), LerpFloat(a.b, b.b, p), LerpFloat(a.a, b.a, p));
        }

        private static float Snap(float v, bool snapping) => snapping ? (float)Math.Round(v) : v;

        private static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;

        private static Vector3 RotateEnd(Vector3 start, Vector3 endValue, RotateMode mode)
        {
            switch (mode)
            {
                case RotateMode.Fast:
                    return new Vector3(start.x + DeltaAngle(start.x, endValue.x), start.y + DeltaAngle(start.y, endValue.y), start.z + DeltaAngle(start.z, endValue.z));
                case RotateMode.FastBeyond360:
                    return endValue;
                // Both AxisAdd modes add endValue to the starting eulerAngles and lerp there, in
                // this stub. DOTween instead rotates the transform about its own local axes for
                // LocalAxisAdd, and about the world axes for WorldAxisAdd.
                default:
                    return start + endValue;
            }
        }

        // The signed difference from a to b in degrees, in (-180, 180].
        private static float DeltaAngle(float a, float b)
        {
            float d = (b - a) % 360;
            if (d > 180)
            {
                d -= 360;
            }
            else if (d <= -180)
            {
                d += 360;
            }
            return d;
        }
    }
}
