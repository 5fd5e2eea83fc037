// Stand-in for DOTween: tweens that really advance over the engine's Time, apply their value each frame, ease,
// loop, wait for their delay and call OnComplete/OnWaypointChange. Only the calls the game makes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InBack, OutBack, OutBounce }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public interface IDOTweenInit { }

    public abstract class Tween
    {
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal bool playing = true, killed;
        internal TweenCallback onComplete;
        internal object target;

        internal abstract void Apply(float t);

        internal void Advance(float dt)
        {
            if (killed || !playing) return;
            if (delay > 0f) { delay -= dt; if (delay > 0f) return; dt = -delay; delay = 0f; }
            elapsed += dt;
            while (true)
            {
                float p = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
                // Incremental loops replay like Restart here; DOTween adds each loop's change on
                // top of the last.
                bool backwards = loopType == LoopType.Yoyo && completedLoops % 2 == 1;
                Apply(Evaluate(backwards ? 1f - p : p));
                if (p < 1f) return;
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    killed = true;
                    if (onComplete != null) onComplete();
                    return;
                }
                elapsed -= duration;
                if (duration <= 0f) return;
            }
        }

        float Evaluate(float t)
        {
            if (curve != null) return curve.Evaluate(t);
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - (-2f * t + 2f) * (-2f * t + 2f) / 2f;
                case Ease.InBack: return (s + 1f) * t * t * t - s * t * t;
                case Ease.OutBack: return 1f + (s + 1f) * Mathf.Pow(t - 1f, 3f) + s * Mathf.Pow(t - 1f, 2f);
                case Ease.OutBounce: return Bounce(t);
                default: return 1f - (1f - t) * (1f - t);
            }
        }

        static float Bounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d; return n * t * t + 0.984375f;
        }
    }

    public abstract class Tweener : Tween
    {
        internal TweenCallback<int> onWaypointChange;
    }

    sealed class ValueTweener : Tweener
    {
        readonly Action<float> _apply;
        internal ValueTweener(Action<float> apply) { _apply = apply; }
        internal override void Apply(float t) { _apply(t); }
    }

    sealed class PathTweener : Tweener
    {
        readonly Transform _transform;
        readonly Vector3[] _points;
        readonly PathType _type;
        int _waypoint = -1;

        internal PathTweener(Transform transform, Vector3[] waypoints, PathType type)
        {
            _transform = transform;
            _type = type;
            _points = new Vector3[waypoints.Length + 1];
            _points[0] = transform.localPosition;
            waypoints.CopyTo(_points, 1);
        }

        /// <summary>
        /// Each segment gets an equal share of time whatever its length; DOTween moves along the
        /// path at constant speed.
        /// </summary>
        internal override void Apply(float t)
        {
            int segments = _points.Length - 1;
            if (segments <= 0) return;
            float f = t * segments;
            int i = Math.Min((int)f, segments - 1);
            float u = f - i;
            if (_type == PathType.CatmullRom)
            {
                Vector3 p0 = _points[Math.Max(i - 1, 0)], p1 = _points[i], p2 = _points[i + 1], p3 = _points[Math.Min(i + 2, segments)];
                _transform.localPosition = 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
            }
            else _transform.localPosition = Vector3.LerpUnclamped(_points[i], _points[i + 1], u);
            int reached = t >= 1f ? segments : i;
            if (reached != _waypoint) { _waypoint = reached; if (onWaypointChange != null) onWaypointChange(reached); }
        }
    }

    // Advances every live tween once a frame.
    sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Step(Time.deltaTime); }
    }

    public static class DOTween
    {
        static readonly List<Tween> _tweens = new List<Tween>();
        static DOTweenComponent _runner;

        /// <summary>
        /// Ignores its settings and returns null, while DOTween returns an object to chain further
        /// setup on.
        /// </summary>
        public static IDOTweenInit Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) { return null; }

        /// <summary>
        /// Does nothing here; DOTween sizes its tween pools with these values.
        /// </summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { }

        internal static T Add<T>(T tween, object target) where T : Tween
        {
            if (!_runner) _runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            tween.target = target;
            _tweens.Add(tween);
            return tween;
        }

        internal static void Step(float dt)
        {
            foreach (var t in _tweens.ToArray())
            {
                t.Advance(dt);
                if (t.killed) _tweens.Remove(t);
            }
        }

        internal static int PlayTarget(object target)
        {
            int n = 0;
            foreach (var t in _tweens) if (t.target == target && !t.playing) { t.playing = true; n++; }
            return n;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(object target, float duration, Action<float> apply)
        {
            return DOTween.Add(new ValueTweener(apply) { duration = duration }, target);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            float start = target.volume;
            return To(target, duration, t => target.volume = start + (endValue - start) * t);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            Color start = target.color;
            return To(target, duration, t => { var c = target.color; c.a = start.a + (endValue - start.a) * t; target.color = c; });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localPosition;
            return To(target, duration, t => target.localPosition = Vector3.LerpUnclamped(start, endValue, t));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float start = target.localPosition.y;
            return To(target, duration, t => { var p = target.localPosition; p.y = start + (endValue - start) * t; target.localPosition = p; });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return To(target, duration, t => target.localScale = Vector3.LerpUnclamped(start, endValue, t));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion start = target.localRotation;
            // WorldAxisAdd and FastBeyond360 are handled like Fast by lerping Euler angles;
            // DOTween rotates around world axes or past 360 degrees for them.
            return To(target, duration, t => target.localRotation = mode == RotateMode.LocalAxisAdd
                ? start * Quaternion.Euler(endValue * t)
                : Quaternion.Euler(Vector3.LerpUnclamped(start.eulerAngles, endValue, t)));
        }

        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            return DOTween.Add(new PathTweener(target, path, pathType) { duration = duration }, target);
        }

        /// <summary>
        /// pathMode, resolution and gizmoColor are ignored; DOTween uses them to orient along,
        /// sample and draw the path.
        /// </summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution, Color? gizmoColor)
        {
            return DOLocalPath(target, path, duration, pathType);
        }

        /// <summary>
        /// Also plays tweens whose target is the component's transform; DOTween.Play matches by the
        /// component itself.
        /// </summary>
        public static int DOPlay(this Component target) { return DOTween.PlayTarget(target) + DOTween.PlayTarget(target.transform); }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.killed) return;
            if (complete) { t.Apply(1f); if (t.onComplete != null) t.onComplete(); }
            t.killed = true;
        }

        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tweener { t.onWaypointChange = action; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.curve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.curve = curve; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
    }
}
