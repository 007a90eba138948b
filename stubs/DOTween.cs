// Stand-in for DOTween (DG.Tweening): tweens and sequences driven by the engine stand-in's frames, as the game calls them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void DOSetter<T>(T pNewValue);

    // OutQuad is DOTween's default ease for tweeners; sequences run linearly unless eased.
    public enum Ease { OutQuad, InQuad, InSine }
    /// <summary>
    /// Only CatmullRom is defined in this stub; the real PathType also has Linear.
    /// </summary>
    public enum PathType { CatmullRom }
    /// <summary>
    /// Only Full3D is defined in this stub, while the real PathMode also has Ignore, TopDown2D and
    /// Sidescroller2D; the stub's DOPath never reads this argument.
    /// </summary>
    public enum PathMode { Full3D }

    public abstract class Tween
    {
        const double Eps = 1e-5;
        public TweenCallback onComplete;
        internal Ease? ease;
        internal int loops = 1;
        internal bool started, completed, killed;
        internal Sequence parent;
        internal double pos;
        internal int doneLoops;

        protected Tween() { TweenManager.Add(this); }

        internal abstract double Duration { get; }
        internal double TotalDuration => loops < 0 ? Duration : Duration * loops;

        // Moves this tween to the given time since its start (loops included); false when it was killed meanwhile.
        internal bool AdvanceTo(double p)
        {
            if (killed || completed) return !killed;
            if (!started)
            {
                started = true;
                if (!Startup()) { killed = true; return false; }
            }
            pos = p;
            double d = Duration;
            while (true)
            {
                double local = pos - doneLoops * d;
                if (local < d - Eps)
                {
                    if (!Render(local / d)) { killed = true; return false; }
                    return !killed;
                }
                if (!Render(1)) { killed = true; return false; }
                if (killed) return false;
                doneLoops++;
                if ((loops >= 0 && doneLoops >= loops) || d <= Eps) { Finish(); return !killed; }
                OnLoopRestart();
            }
        }

        internal void Finish()
        {
            completed = true;
            TweenManager.Invoke(onComplete);
            if (parent == null) killed = true;
        }

        internal void Complete()
        {
            if (killed || completed) return;
            if (loops < 0) loops = doneLoops + 1;
            AdvanceTo(TotalDuration);
        }

        internal double Eased(double t)
        {
            if (ease == null) return t;
            switch (ease.Value)
            {
                case Ease.InQuad: return t * t;
                case Ease.InSine: return 1 - Math.Cos(t * Math.PI / 2);
                default: return t * (2 - t);
            }
        }

        // Captures start values; false when the target is gone (the tween is then killed silently).
        internal abstract bool Startup();
        // Applies the tween at a fraction (0..1) of one loop; false when the target is gone.
        internal abstract bool Render(double t);
        internal virtual void OnLoopRestart() { }
    }

    public class Tweener : Tween
    {
        readonly float duration;
        readonly UnityEngine.Object target;
        readonly Action startup;
        readonly Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.startup = startup; this.apply = apply;
            ease = Ease.OutQuad;
        }

        internal override double Duration => duration;
        bool TargetGone => (object)target != null && target == null;

        internal override bool Startup()
        {
            if (TargetGone) return false;
            return TweenManager.Run(startup);
        }

        internal override bool Render(double t)
        {
            if (TargetGone) return false;
            float f = (float)Eased(t);
            return TweenManager.Run(() => apply(f));
        }
    }

    public class Sequence : Tween
    {
        class Item { public double at; public Tween tween; public TweenCallback callback; public bool done; }
        readonly List<Item> items = new List<Item>();
        double duration;

        internal Sequence() { }

        internal override double Duration => duration;

        internal void AddTween(Tween t)
        {
            if (t == null || t.killed || t.parent != null || t == this) return;
            t.parent = this;
            if (t.loops < 0) t.loops = 1;
            TweenManager.Remove(t);
            items.Add(new Item { at = duration, tween = t });
            duration += t.TotalDuration;
        }

        internal void AddCallback(TweenCallback c) { items.Add(new Item { at = duration, callback = c }); }

        internal override bool Startup() => true;

        internal override bool Render(double t)
        {
            double local = Eased(t) * duration;
            for (int i = 0; i < items.Count; i++)
            {
                Item it = items[i];
                if (it.done || local < it.at - 1e-5) continue;
                if (it.callback != null)
                {
                    it.done = true;
                    TweenManager.Invoke(it.callback);
                }
                else
                {
                    if (!it.tween.AdvanceTo(Math.Max(0, Math.Min(local - it.at, it.tween.TotalDuration)))) return false;
                    it.done = it.tween.completed;
                }
                if (killed) return true;
            }
            return true;
        }

        internal override void OnLoopRestart()
        {
            foreach (Item it in items)
            {
                it.done = false;
                if (it.tween != null) { it.tween.completed = false; it.tween.doneLoops = 0; it.tween.pos = 0; }
            }
        }
    }

    internal static class TweenManager
    {
        static readonly List<Tween> live = new List<Tween>();
        static bool hooked;

        internal static void Add(Tween t)
        {
            if (!hooked) { hooked = true; UnityEngine.StandIn.Engine.Tick += Tick; }
            live.Add(t);
        }

        internal static void Remove(Tween t) { live.Remove(t); }

        static void Tick()
        {
            double dt = Time.deltaTime;
            foreach (Tween t in live.ToArray())
                if (!t.killed && t.parent == null) t.AdvanceTo(t.pos + dt);
            live.RemoveAll(t => t.killed || t.parent != null);
        }

        internal static bool Run(Action a)
        {
            if (a == null) return true;
            try { a(); return true; }
            catch (Exception e) { Debug.LogWarning("DOTween: a tween's target failed and the tween was killed: " + e); return false; }
        }

        internal static void Invoke(TweenCallback c)
        {
            if (c == null) return;
            try { c(); }
            catch (Exception e) { Debug.LogWarning("DOTween: an error inside a tween callback: " + e); }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) =>
            new Tweener(null, duration, null, f => setter(startValue + (endValue - startValue) * f));
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (!t.started) t.ease = ease; return t; }
        /// <summary>
        /// This stub takes no LoopType argument, so every loop restarts from the values captured at
        /// startup, as DOTween's default LoopType.Restart does; the Yoyo and Incremental loop types
        /// are not available.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (!t.started && t.parent == null) t.loops = loops == 0 ? 1 : loops;
            return t;
        }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static Sequence Append(this Sequence s, Tween t) { if (!s.started) s.AddTween(t); return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { if (!s.started) s.AddCallback(callback); return s; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed || t.parent != null) return;
            if (complete) t.Complete();
            t.killed = true;
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float f) => a + (b - a) * f;
        static float Lerp(float a, float b, float f) => a + (b - a) * f;

        static Tweener V3(Transform t, float d, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            Vector3 start = default;
            return new Tweener(t, d, () => start = get(), f => set(Lerp(start, end, f)));
        }

        static Tweener Axis(Transform t, float d, Func<Vector3> get, Action<Vector3> set, int axis, float end)
        {
            float start = 0;
            return new Tweener(t, d, () => start = Get(get(), axis), f =>
            {
                Vector3 v = get(); float a = Lerp(start, end, f);
                set(new Vector3(axis == 0 ? a : v.x, axis == 1 ? a : v.y, axis == 2 ? a : v.z));
            });
        }

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            V3(t, duration, () => t.position, v => t.position = v, endValue);
        public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
            Axis(t, duration, () => t.position, v => t.position = v, 0, endValue);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            V3(t, duration, () => t.localPosition, v => t.localPosition = v, endValue);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) =>
            Axis(t, duration, () => t.localPosition, v => t.localPosition = v, 1, endValue);
        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration) =>
            Axis(t, duration, () => t.localPosition, v => t.localPosition = v, 2, endValue);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            V3(t, duration, () => t.localScale, v => t.localScale = v, endValue);
        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            DOScale(t, new Vector3(endValue, endValue, endValue), duration);

        // Euler angles, each axis taking the shorter way round (DOTween's fast rotate mode).
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 start = default, change = default;
            return new Tweener(t, duration, () =>
            {
                start = t.rotation.eulerAngles;
                change = new Vector3(Short(endValue.x - start.x), Short(endValue.y - start.y), Short(endValue.z - start.z));
            }, f => t.rotation = Quaternion.Euler(start + change * f));
        }

        static float Short(float d)
        {
            d %= 360f;
            if (d > 180f) d -= 360f; else if (d < -180f) d += 360f;
            return d;
        }

        // Catmull-Rom path from the current position through the waypoints, at constant speed along its length.
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution = 10)
        {
            var pts = new List<Vector3>(); var lens = new List<float>(); float total = 0;
            return new Tweener(t, duration, () =>
            {
                var cps = new List<Vector3> { t.position };
                cps.AddRange(path);
                int res = Math.Max(1, resolution);
                pts.Add(cps[0]); lens.Add(0);
                for (int i = 0; i < cps.Count - 1; i++)
                {
                    Vector3 p0 = cps[Math.Max(i - 1, 0)], p1 = cps[i], p2 = cps[i + 1], p3 = cps[Math.Min(i + 2, cps.Count - 1)];
                    for (int k = 1; k <= res; k++)
                    {
                        Vector3 p = CatmullRom(p0, p1, p2, p3, k / (float)res);
                        total += Length(p - pts[pts.Count - 1]);
                        pts.Add(p); lens.Add(total);
                    }
                }
            }, f =>
            {
                if (total <= 0f) { t.position = pts[pts.Count - 1]; return; }
                float d = total * f;
                int j = 1;
                while (j < pts.Count - 1 && lens[j] < d) j++;
                float seg = lens[j] - lens[j - 1];
                t.position = seg <= 0f ? pts[j] : Lerp(pts[j - 1], pts[j], (d - lens[j - 1]) / seg);
            });
        }

        static float Length(Vector3 v) => (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t, t3 = t2 * t;
            return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f;
        }
    }
}
