// Stand-in for DOTween (DG.Tweening): the DO… shortcuts and the chain methods src calls on tweens.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float k)
        {
            return a + (b - a) * k;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(), target, duration, () => from = target.position, k => target.position = Lerp(from, endValue, k));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(), target, duration, () => from = target.localScale, k => target.localScale = Lerp(from, endValue, k));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion from = default(Quaternion), to = Quaternion.Euler(endValue);
            return DOTween.Add(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(), target, duration, () => from = target.localRotation, k => target.localRotation = Quaternion.Slerp(from, to, k));
        }

        // LocalAxisAdd: turns by endValue around the local axes from where the tween starts.
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            // mode is ignored here and every call turns as LocalAxisAdd. DOTween reads the mode,
            // and its Fast and FastBeyond360 modes rotate to endValue instead of adding it.
            Quaternion from = default(Quaternion);
            return DOTween.Add(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(), target, duration, () => from = target.localRotation, k => target.localRotation = from * Quaternion.Euler(endValue * k));
        }

        // Blendable moves add only their own change each frame, so other moves still apply.
        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 done = default(Vector3);
            return DOTween.Add(new Tweener(), target, duration, null, k =>
            {
                target.position = target.position + byValue * k - done;
                done = byValue * k;
            });
        }

        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 done = default(Vector3);
            return DOTween.Add(new Tweener(), target, duration, null, k =>
            {
                target.localPosition = target.localPosition + byValue * k - done;
                done = byValue * k;
            });
        }

        // The path starts at the target's position, goes through the waypoints at an even speed and, when
        // plugOptions.isClosedPath is set before the first frame, back to the start.
        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            // pathType, pathMode and resolution are ignored here, so this stub always moves along
            // straight segments between the points. DOTween with PathType.CatmullRom curves
            // through the waypoints instead.
            var tween = new TweenerCore<Vector3, Path, PathOptions>();
            List<Vector3> points = new List<Vector3>();
            float length = 0;
            return DOTween.Add(tween, target, duration, () =>
            {
                points.Add(target.position);
                points.AddRange(path);
                if (tween.plugOptions.isClosedPath)
                {
                    points.Add(target.position);
                }
                for (int i = 1; i < points.Count; i++)
                {
                    length += Vector3.Distance(points[i - 1], points[i]);
                }
            }, k =>
            {
                float left = k * length;
                for (int i = 1; i < points.Count; i++)
                {
                    float part = Vector3.Distance(points[i - 1], points[i]);
                    if (left <= part || i == points.Count - 1)
                    {
                        target.position = Lerp(points[i - 1], points[i], part > 0 ? Math.Min(left / part, 1) : 1);
                        return;
                    }
                    left -= part;
                }
            });
        }

        public static int DOKill(this Component target)
        {
            int count = 0;
            foreach (Tween t in DOTween.s_Live.ToArray())
            {
                if (ReferenceEquals(t.target, target))
                {
                    t.Remove();
                    count++;
                }
            }
            return count;
        }
    }

    public static class ShortcutExtensions46
    {
        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
        {
            float from = 0;
            return DOTween.Add(new TweenerCore<float, float, FloatOptions>(), target, duration, () => from = target.fillAmount, k => target.fillAmount = from + (endValue - from) * k);
        }
    }

    public static class TweenExtensions
    {
        // Null or already killed tweens are ignored. complete: jumps to the end and calls OnComplete first.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed)
            {
                return;
            }
            t.Remove();
            if (complete && t.loops >= 0)
            {
                t.Goto(t.Full);
                if (t.onComplete != null)
                {
                    t.onComplete();
                }
            }
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null)
            {
                t.paused = true;
            }
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null)
            {
                t.paused = false;
            }
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(t);
            return s;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // -1 loops forever.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        // true: moves by unscaled time, so Time.timeScale does not change its pace.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }
    }
}
