// Stand-in for DOTween (DG.Tweening): tweens, sequences and the hidden runner that moves them on the player's clock.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // Tweeners start with OutQuad (the library's default), sequences with Linear.
    public enum Ease { Linear, OutQuad }
    /// <summary>
    /// LoopType lacks Incremental, which DOTween also offers.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// Only LocalAxisAdd is defined, while DOTween also has Fast, FastBeyond360 and WorldAxisAdd.
    /// </summary>
    public enum RotateMode { LocalAxisAdd }
    // Paths are followed along straight segments whatever these say.
    public enum PathType { Linear }
    /// <summary>
    /// Only Full3D is defined, while DOTween also has Ignore, TopDown2D and Sidescroller2D.
    /// </summary>
    public enum PathMode { Full3D }

    public class Tween
    {
        public float timeScale = 1;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, paused, killed, started;
        internal double position;
        internal object target;
        internal Action onStart;
        internal Action<float> onApply;
        internal TweenCallback onComplete;

        internal double Full { get { return loops < 0 ? double.PositiveInfinity : (double)duration * loops; } }

        // Puts the tween at time p from its start (all loops); true once p reaches the end.
        internal bool Goto(double p)
        {
            if (!started)
            {
                started = true;
                if (onStart != null)
                {
                    onStart();
                }
            }
            bool end = p >= Full - 1e-4;
            int cycle = end ? Math.Max(loops - 1, 0) : duration > 0 ? (int)(p / duration) : 0;
            float k = end || duration <= 0 ? 1 : (float)((p - (double)cycle * duration) / duration);
            if (loopType == LoopType.Yoyo && cycle % 2 == 1)
            {
                k = 1 - k;
            }
            onApply(ease == Ease.OutQuad ? k * (2 - k) : k);
            return end;
        }

        internal void Remove()
        {
            killed = true;
            DOTween.s_Live.Remove(this);
        }
    }

    public class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> m_Items = new List<KeyValuePair<float, Tween>>();

        internal Sequence()
        {
            ease = Ease.Linear;
            onApply = k =>
            {
                double p = (double)k * duration;
                foreach (KeyValuePair<float, Tween> item in m_Items)
                {
                    if (p >= item.Key)
                    {
                        item.Value.Goto(Math.Min(p - item.Key, item.Value.Full));
                    }
                }
            };
        }

        // The tween now runs inside the sequence, no longer on its own.
        internal void Add(Tween t)
        {
            DOTween.s_Live.Remove(t);
            m_Items.Add(new KeyValuePair<float, Tween>(duration, t));
            duration += (float)t.Full;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_Live = new List<Tween>();
        static Runner s_Runner;

        public static Sequence Sequence()
        {
            return Add(new Sequence(), null, 0, null, null);
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return Add(new TweenerCore<float, float, FloatOptions>(), null, duration, () => from = getter(), k => setter(from + (endValue - from) * k));
        }

        internal static T Add<T>(T t, object target, float duration, Action start, Action<float> apply) where T : Tween
        {
            if (!s_Runner)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<Runner>();
            }
            t.target = target;
            t.duration = duration;
            t.onStart = start;
            if (apply != null)
            {
                t.onApply = apply;
            }
            s_Live.Add(t);
            return t;
        }

        sealed class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween t in s_Live.ToArray())
                {
                    if (t.killed)
                    {
                        continue;
                    }
                    // A tween whose target was destroyed stops without completing.
                    if (t.target is UnityEngine.Object o && !o)
                    {
                        t.Remove();
                        continue;
                    }
                    if (t.paused)
                    {
                        continue;
                    }
                    // No global time scale enters this step, unlike DOTween, where
                    // DOTween.timeScale also multiplies every tween's advance.
                    t.position += (t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime) * t.timeScale;
                    if (t.Goto(t.position))
                    {
                        t.Remove();
                        if (t.onComplete != null)
                        {
                            t.onComplete();
                        }
                    }
                }
            }
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
        public TPlugOptions plugOptions;
    }
}

namespace DG.Tweening.Plugins.Options
{
    // Orientation along the path is not applied.
    public enum OrientType { None, LookAtPosition }

    public struct PathOptions
    {
        public bool isClosedPath;
        public OrientType orientType;
        public float lookAhead;
    }

    /// <summary>
    /// These option structs are empty here, whereas DOTween's FloatOptions holds a snapping flag
    /// and its vector and quaternion options hold snapping, axis and rotation settings.
    /// </summary>
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct QuaternionOptions { }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    /// <summary>
    /// Path holds nothing here, whereas DOTween's Path keeps the waypoints and segment lengths a
    /// tween follows.
    /// </summary>
    public class Path { }
}
