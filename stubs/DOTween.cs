// Stand-in for DOTween (DG.Tweening): a small working replacement written for this project, not
// DOTween's code. Tweens really interpolate over the frames in scaled time: a hidden "[DOTween]"
// object advances them by Time.deltaTime in its Update. Only the members the game calls are here,
// with DOTween's behaviour for them: auto-play, start values taken when a tween starts, Sequence
// Append/Join timing and locking, auto-kill, Kill without OnComplete, Restart, Pause, and a tween
// whose target was destroyed is killed silently.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    /// <summary>
    /// Tweens are driven by a hidden runner object that DOTween.Add creates with DontDestroyOnLoad,
    /// and whose Update passes Time.deltaTime to UpdateAll. Each top-level tween then waits out its
    /// delay and takes its start value in Startup on its first frame. It applies an eased value
    /// through Render, and on reaching its duration it fires OnComplete and is killed, unless that
    /// callback killed or restarted it. A Sequence renders its children at their own offsets, so a
    /// nested tween never advances by itself. Kill and Restart bump a generation counter, which
    /// lets an update see that a callback it fired has killed or restarted the tween and stop
    /// there.
    /// </summary>
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>The hidden runner that DOTween creates on first use.</summary>
    public sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            if (DOTween.s_Runner == this) {
                DOTween.UpdateAll(Time.deltaTime);
            }
        }
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, InCubic }

    public enum RotateMode { Fast, LocalAxisAdd }

    public abstract class Tween
    {
        internal float delay, delayElapsed, duration, position, seqStart;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Sequence parent;
        internal bool killed, locked, started, completed, playing = true;
        // Bumped by Kill and Restart, so an update that ran a callback knows it must stop.
        internal int generation;

        internal virtual bool TargetGone() { return false; }
        internal virtual void Startup() { }
        // Puts the tween at pos seconds (0..duration); false when a callback killed or restarted
        // the tween that is being updated.
        internal abstract bool Render(float pos);
        internal abstract void Rewind();

        internal void Advance(float dt)
        {
            if (killed || !playing) {
                return;
            }
            if (TargetGone()) {
                killed = true;
                return;
            }
            locked = true;
            if (delayElapsed < delay) {
                delayElapsed += dt;
                if (delayElapsed < delay) {
                    return;
                }
                dt = delayElapsed - delay;
                delayElapsed = delay;
            }
            if (!started) {
                started = true;
                Startup();
            }
            int gen = generation;
            position = Math.Min(position + dt, duration);
            if (!Render(position) || gen != generation || killed || position < duration) {
                return;
            }
            completed = true;
            DOTween.Fire(onComplete);
            if (gen == generation) {
                killed = true;
            }
        }
    }

    /// <summary>A single tween: a start value taken at startup, and an eased 0..1 apply step.</summary>
    public sealed class Tweener : Tween
    {
        private readonly UnityEngine.Object m_Target;
        private readonly Func<Action<float>> m_Setup;
        private Action<float> m_Apply;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> setup)
        {
            m_Target = target;
            this.duration = duration;
            m_Setup = setup;
        }

        internal override bool TargetGone()
        {
            return !ReferenceEquals(m_Target, null) && m_Target == null;
        }

        internal override void Startup()
        {
            m_Apply = m_Setup();
        }

        internal override bool Render(float pos)
        {
            float p = duration > 0f ? Math.Clamp(pos / duration, 0f, 1f) : 1f;
            m_Apply(DOTween.Evaluate(ease, p));
            return true;
        }

        internal override void Rewind()
        {
            if (started && !TargetGone()) {
                Render(0f);
            }
        }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> children = new List<Tween>();
        internal float lastInsert;

        /// <summary>
        /// SetEase stores an ease on a Sequence, but this Render never reads it and passes pos to
        /// the children unchanged. DOTween instead eases the whole timeline of a Sequence by that
        /// ease.
        /// </summary>
        internal override bool Render(float pos)
        {
            int gen = generation;
            foreach (Tween c in children) {
                if (c.killed || c.completed || pos < c.seqStart) {
                    continue;
                }
                if (c.TargetGone()) {
                    c.killed = true;
                    continue;
                }
                if (!c.started) {
                    c.started = true;
                    c.Startup();
                }
                c.position = Math.Min(pos - c.seqStart, c.duration);
                if (!c.Render(c.position)) {
                    return false;
                }
                if (c.position >= c.duration) {
                    c.completed = true;
                    DOTween.Fire(c.onComplete);
                    if (gen != generation || killed) {
                        return false;
                    }
                }
            }
            return true;
        }

        // Back to the start values, last tween first, so the earliest one wins.
        internal override void Rewind()
        {
            for (int i = children.Count - 1; i >= 0; i--) {
                Tween c = children[i];
                c.Rewind();
                c.position = 0f;
                c.completed = false;
            }
        }
    }

    public static class DOTween
    {
        internal static DOTweenComponent s_Runner;
        private static readonly List<Tween> s_Active = new List<Tween>();
        private static readonly List<Tween> s_Snapshot = new List<Tween>();

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new Tweener(null, duration, () => {
                float from = getter();
                return e => setter(Lerp(from, endValue, e));
            }));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new Tweener(null, duration, () => {
                Color from = getter();
                return e => setter(new Color(Lerp(from.r, endValue.r, e), Lerp(from.g, endValue.g, e),
                    Lerp(from.b, endValue.b, e), Lerp(from.a, endValue.a, e)));
            }));
        }

        // Registers a new tween; it plays from the next update. A new runner is made when there is
        // none or the host destroyed it (a new world): the old world's tweens are dropped then.
        internal static T Add<T>(T t) where T : Tween
        {
            if (s_Runner == null) {
                s_Active.Clear();
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<DOTweenComponent>();
            }
            s_Active.Add(t);
            return t;
        }

        internal static void UpdateAll(float dt)
        {
            s_Snapshot.Clear();
            s_Snapshot.AddRange(s_Active);
            foreach (Tween t in s_Snapshot) {
                if (t.parent != null) {
                    continue;
                }
                try {
                    t.Advance(dt);
                }
                catch (Exception e) {
                    // As DOTween's safe mode: a tween whose getter/setter fails is killed.
                    t.killed = true;
                    Debug.LogWarning("DOTween: a tween failed and was killed: " + e.Message);
                }
            }
            s_Active.RemoveAll(t => t.killed || t.parent != null);
        }

        internal static void Insert(Sequence s, Tween t, float at)
        {
            if (s == null || t == null) {
                return;
            }
            if (s.locked || s.killed) {
                Debug.LogWarning("DOTween: this Sequence has already started or was killed: a tween can no longer be added to it (the tween plays on its own)");
                return;
            }
            if (t.locked || t.killed || t.parent != null || t == s) {
                Debug.LogWarning("DOTween: this tween has already started or is nested: it can no longer be added to a Sequence");
                return;
            }
            t.parent = s;
            t.seqStart = at + t.delay;
            t.delay = 0f;
            s.lastInsert = t.seqStart;
            s.children.Add(t);
            s.duration = Math.Max(s.duration, t.seqStart + t.duration);
        }

        internal static void Fire(TweenCallback cb)
        {
            if (cb == null) {
                return;
            }
            try {
                cb();
            }
            catch (Exception e) {
                Debug.LogError("DOTween: an OnComplete callback threw: " + e);
            }
        }

        internal static float Evaluate(Ease ease, float p)
        {
            switch (ease) {
                case Ease.Linear: return p;
                case Ease.InCubic: return p * p * p;
                default: return -p * (p - 2f);
            }
        }

        internal static float Lerp(float a, float b, float e)
        {
            return a + (b - a) * e;
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float e)
        {
            return new Vector3(Lerp(a.x, b.x, e), Lerp(a.y, b.y, e), Lerp(a.z, b.z, e));
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(new Tweener(target, duration, () => {
                Vector3 from = target.localPosition;
                return e => {
                    Vector3 v = DOTween.Lerp(from, endValue, e);
                    target.localPosition = snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v;
                };
            }));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return MoveAxis(target, 0, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return MoveAxis(target, 1, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return MoveAxis(target, 2, endValue, duration, snapping);
        }

        // One axis of localPosition; the other two keep whatever they are at each update.
        private static Tweener MoveAxis(Transform target, int axis, float endValue, float duration, bool snapping)
        {
            return DOTween.Add(new Tweener(target, duration, () => {
                Vector3 p = target.localPosition;
                float from = axis == 0 ? p.x : axis == 1 ? p.y : p.z;
                return e => {
                    Vector3 v = target.localPosition;
                    float a = DOTween.Lerp(from, endValue, e);
                    a = snapping ? MathF.Round(a) : a;
                    if (axis == 0) {
                        v.x = a;
                    }
                    else if (axis == 1) {
                        v.y = a;
                    }
                    else {
                        v.z = a;
                    }
                    target.localPosition = v;
                };
            }));
        }

        /// <summary>World rotation: Fast goes the shortest way to the euler target; LocalAxisAdd
        /// turns by endValue around the transform's own axes.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, endValue, duration, mode, false);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, endValue, duration, mode, true);
        }

        private static Tweener Rotate(Transform target, Vector3 endValue, float duration, RotateMode mode, bool local)
        {
            return DOTween.Add(new Tweener(target, duration, () => {
                Quaternion from = local ? target.localRotation : target.rotation;
                Quaternion to = Quaternion.Euler(endValue);
                return e => {
                    Quaternion q = mode == RotateMode.LocalAxisAdd ? from * Quaternion.Euler(endValue * e)
                        : e >= 1f ? to : Quaternion.Slerp(from, to, e);
                    if (local) {
                        target.localRotation = q;
                    }
                    else {
                        target.rotation = q;
                    }
                };
            }));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () => {
                Vector3 from = target.localScale;
                return e => target.localScale = DOTween.Lerp(from, endValue, e);
            }));
        }

        /// <summary>Out to scale + punch and back, swinging past the start by elasticity (0..1) on
        /// the way back, with more swings for a higher vibrato; ends on the start scale.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            int n = Math.Max(2, (int)(vibrato * duration));
            float el = Math.Clamp(elasticity, 0f, 1f);
            Tweener t = new Tweener(target, duration, () => {
                Vector3 from = target.localScale;
                return e => {
                    float f = e * n;
                    int i = Math.Min((int)f, n - 1);
                    float k = DOTween.Lerp(Swing(i, n, el), Swing(i + 1, n, el), f - i);
                    target.localScale = new Vector3(from.x + punch.x * k, from.y + punch.y * k, from.z + punch.z * k);
                };
            });
            t.ease = Ease.Linear;
            return DOTween.Add(t);
        }

        // The i-th turning point of a punch with n swings: 0 at both ends, +1 then -elasticity,
        // decaying.
        private static float Swing(int i, int n, float el)
        {
            if (i <= 0 || i >= n) {
                return 0f;
            }
            return (i % 2 == 1 ? 1f : -el) * (1f - (i - 1) / (float)(n - 1));
        }
    }

    public static class DOTweenModuleAudio
    {
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, () => {
                float from = target.volume;
                return e => target.volume = DOTween.Lerp(from, endValue, e);
            }));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) {
                t.ease = ease;
            }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.locked && t.parent == null) {
                t.delay = delay;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) {
                t.onComplete = action;
            }
            return t;
        }

        /// <summary>Adds t at the end of the sequence, after t's own delay.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            DOTween.Insert(s, t, s == null ? 0f : s.duration);
            return s;
        }

        /// <summary>Adds t at the start (delay included) of the tween added last.</summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            DOTween.Insert(s, t, s == null ? 0f : s.lastInsert);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween for good; OnComplete runs only when complete is true.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed || t.parent != null) {
                return;
            }
            if (complete && !t.completed) {
                if (!t.started) {
                    t.started = true;
                    t.Startup();
                }
                t.position = t.duration;
                int gen = t.generation;
                if (!t.Render(t.duration) || gen != t.generation || t.killed) {
                    return;
                }
                t.completed = true;
                DOTween.Fire(t.onComplete);
            }
            t.killed = true;
            t.generation++;
        }

        /// <summary>Back to the start values and plays from the beginning (from the next update).</summary>
        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1)
        {
            if (t == null || t.killed || t.parent != null) {
                return;
            }
            t.generation++;
            t.Rewind();
            if (changeDelayTo >= 0f) {
                t.delay = changeDelayTo;
            }
            t.delayElapsed = includeDelay ? 0f : t.delay;
            t.position = 0f;
            t.completed = false;
            t.playing = true;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null) {
                t.playing = false;
            }
            return t;
        }
    }
}
