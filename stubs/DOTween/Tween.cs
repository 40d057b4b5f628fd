// Stand-in for DOTween (DG.Tweening) core: tweens and sequences advanced in UnityEngine.FrameLoop.LateUpdated.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum ShakeRandomnessMode { Full, Harmonic }
    public enum UpdateType { Normal, Late, Fixed, Manual }

    public abstract class Tween
    {
        public object target, id;
        public bool active { get; internal set; } = true;
        public float timeScale = 1f;
        public TweenCallback onComplete, onKill, onPlay, onPause, onRewind, onStart, onStepComplete, onUpdate;

        internal float duration, delay, delayLeft, local;
        internal int loops = 1, loop;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal float overshoot = 1.70158f;
        internal AnimationCurve curve;
        internal bool playing = true, started, completed, autoKill = true, unscaled, manual, backwards, relative, speedBased, linked;
        internal GameObject link;
        internal Sequence parent;
        internal Action<bool> watchers; // awaiters: called with false on completion, true on kill

        internal bool Locked => parent != null || started;
        internal float Position => loop * duration + local;
        internal float Full => loops < 0 ? float.PositiveInfinity : duration * loops;
        internal bool TargetGone => (target is UnityEngine.Object o && o == null) || (linked && link == null);

        internal abstract void Startup();
        // Shows the tween at `to` (a position inside one loop), coming from `from`.
        internal abstract void Render(float from, float to, bool fire, bool back);
        internal virtual void OnLoopRestart() { }

        internal float Eased(float t) => curve != null ? curve.Evaluate(t) : EaseCurves.Eval(ease, t, overshoot);

        internal void Call(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { Debug.LogWarning("DOTween: an error inside a tween callback was taken care of: " + e); }
        }

        void Begin(bool own)
        {
            started = true;
            Startup();
            if (own && active) { Call(onStart); if (parent == null) Call(onPlay); }
        }

        float Map(float l) => loopType == LoopType.Yoyo && (loop & 1) == 1 ? duration - l : l;

        void Step(float l, bool fire)
        {
            float a = Map(local), b = Map(l);
            local = l;
            Render(a, b, fire, b < a);
        }

        // Moves forward to total position `to` (across loops); `fire` fires inner callbacks.
        internal void Advance(float to, bool fire)
        {
            if (!active) return;
            bool own = parent == null || fire;
            if (!started) { Begin(own); if (!active) return; }
            if (completed) return;
            if (duration <= 0) { Render(0, 0, fire, false); if (active) Finish(own); return; }
            for (int guard = 0; active && guard < 100000; guard++)
            {
                float l = to - loop * duration;
                bool last = loops >= 0 && loop >= loops - 1;
                if (l < duration - 1e-4f) { Step(Math.Max(l, local), fire); return; }
                Step(duration, fire);
                if (!active) return;
                if (last) { Finish(own); return; }
                if (own) Call(onStepComplete);
                loop++; local = 0;
                if (loopType != LoopType.Yoyo) OnLoopRestart();
            }
        }

        // Moves back to total position `to` (used by rewinds and backward play).
        internal void Back(float to, bool fire)
        {
            if (!active) return;
            if (!started) { Begin(parent == null || fire); if (!active) return; }
            if (to < 0) to = 0;
            completed = false;
            if (duration <= 0) { Render(0, 0, fire, true); return; }
            int nl = (int)(to / duration);
            if (loops >= 0 && nl > loops - 1) nl = loops - 1;
            float a = Map(local);
            loop = nl; local = to - nl * duration;
            Render(a, Map(local), fire, true);
        }

        void Finish(bool own)
        {
            completed = true;
            if (own) { Call(onStepComplete); Call(onComplete); }
            watchers?.Invoke(false);
        }

        internal void Update(float dt)
        {
            if (TargetGone) { DoKill(false); return; }
            dt *= timeScale;
            if (delayLeft > 0) { delayLeft -= dt; if (delayLeft > 0) return; dt = -delayLeft; delayLeft = 0; }
            if (!backwards) Advance(Position + dt, true); else Back(Position - dt, true);
            if (!active) return;
            Call(onUpdate);
            if (!backwards && completed) { playing = false; if (autoKill) DoKill(false); }
            else if (backwards && Position <= 0) { playing = false; Call(onRewind); }
        }

        internal void DoComplete(bool withCallbacks)
        {
            if (!active || parent != null || loops < 0) return;
            delayLeft = 0; backwards = false;
            Advance(Full, withCallbacks);
            if (active && completed) { playing = false; if (autoKill) DoKill(false); }
        }

        internal void DoKill(bool complete)
        {
            if (!active || (parent != null && parent.active)) return;
            if (complete) { DoComplete(false); if (!active) return; }
            active = false; playing = false;
            DOTween.s_tweens.Remove(this);
            Call(onKill);
            (this as Sequence)?.SilenceChildren(true);
            var w = watchers; watchers = null; w?.Invoke(true);
        }

        internal void Silence(bool notify)
        {
            active = false; playing = false;
            if (this is Sequence s) s.SilenceChildren(notify);
            var w = watchers; watchers = null;
            if (notify) w?.Invoke(true);
        }

        internal void DoPlay(bool? back)
        {
            if (!active || parent != null) return;
            if (back.HasValue) backwards = back.Value;
            if (!playing) { playing = true; Call(onPlay); }
        }

        internal void DoPause()
        {
            if (!active || parent != null || !playing) return;
            playing = false; Call(onPause);
        }

        internal void DoRewind(bool play, bool includeDelay)
        {
            if (!active || parent != null) return;
            Back(0, false);
            loop = 0; local = 0; completed = false; backwards = false;
            delayLeft = includeDelay ? delay : 0;
            if (play) { if (!playing) { playing = true; Call(onPlay); } }
            else { playing = false; Call(onRewind); }
        }
    }

    public abstract class Tweener : Tween { }

    // A value tween: getter/setter of T, interpolated from the start value (read at startup) to the end value.
    public sealed class TweenerCore<T> : Tweener
    {
        internal DOGetter<T> getter;
        internal DOSetter<T> setter;
        internal T startValue, endValue;
        internal Func<T, T, float, T> lerp = Ops<T>.Lerp;
        internal Action<TweenerCore<T>> onStartup;
        internal bool snapping, isFrom;

        internal override void Startup()
        {
            if (!isFrom)
            {
                startValue = getter();
                if (relative && Ops<T>.Add != null) endValue = Ops<T>.Add(startValue, endValue);
            }
            onStartup?.Invoke(this);
            if (speedBased && parent == null && Ops<T>.Dist != null)
            {
                float speed = duration;
                duration = speed > 0 ? Ops<T>.Dist(startValue, endValue) / speed : 0;
            }
        }

        internal override void Render(float from, float to, bool fire, bool back)
        {
            if (TargetGone) return;
            float f = duration > 0 ? Eased(to / duration) : (back ? 0 : 1);
            T v = lerp(startValue, endValue, f);
            if (snapping && Ops<T>.Snap != null) v = Ops<T>.Snap(v);
            setter(v);
        }

        public TweenerCore<T> From(T fromValue, bool setImmediately = true, bool isRelative = false)
        {
            if (!active || Locked) return this;
            isFrom = true;
            if (isRelative && Ops<T>.Add != null) { endValue = Ops<T>.Add(getter(), endValue); fromValue = Ops<T>.Add(fromValue, endValue); }
            startValue = fromValue;
            if (setImmediately && !TargetGone) setter(startValue);
            return this;
        }

        public TweenerCore<T> From() => From(true, false);
        public TweenerCore<T> From(bool isRelative) => From(true, isRelative);
        public TweenerCore<T> From(bool setImmediately, bool isRelative)
        {
            if (!active || Locked) return this;
            T prevEnd = endValue;
            endValue = getter();
            return From(isRelative && Ops<T>.Add != null ? Ops<T>.Add(endValue, prevEnd) : prevEnd, setImmediately, false);
        }

        public TweenerCore<T> ChangeStartValue(T newStartValue, float newDuration = -1)
        {
            if (!active) return this;
            if (newDuration >= 0) duration = newDuration;
            startValue = newStartValue;
            isFrom = true; // keep this start value at startup
            if (started && parent == null) DoRewind(playing, false);
            return this;
        }
    }

    public sealed class Sequence : Tween
    {
        sealed class Entry { public float start, end; public Tween tween; public TweenCallback cb; public bool fired; }
        readonly List<Entry> _entries = new();
        float _lastInsert;

        internal Sequence() { ease = Ease.Linear; }

        internal override void Startup() { }

        internal override void Render(float from, float to, bool fire, bool back)
        {
            if (ease != Ease.Linear && duration > 0) { from = duration * Eased(from / duration); to = duration * Eased(to / duration); }
            if (!back)
            {
                for (int i = 0; i < _entries.Count && active; i++)
                {
                    var e = _entries[i];
                    if (e.cb != null) { if (!e.fired && e.start <= to) { e.fired = true; if (fire) Call(e.cb); } }
                    else if (e.start <= to) e.tween.Advance(to - e.start, fire);
                }
            }
            else
            {
                for (int i = _entries.Count - 1; i >= 0 && active; i--)
                {
                    var e = _entries[i];
                    if (e.cb != null) { if (e.fired && e.start >= to) { e.fired = false; if (fire) Call(e.cb); } }
                    else if (e.start <= from && e.end >= to) e.tween.Back(to - e.start, fire);
                }
            }
        }

        internal override void OnLoopRestart() => Render(duration, 0, false, true);

        internal void SilenceChildren(bool notify)
        {
            foreach (var e in _entries) if (e.tween != null && e.tween.active) e.tween.Silence(notify);
        }

        internal Sequence Insert(float at, Tween t)
        {
            if (!active || t == null || !t.active || t.parent != null || t == this) return this;
            DOTween.s_tweens.Remove(t);
            t.parent = this;
            at += t.delay;
            t.delay = t.delayLeft = 0;
            if (t.loops < 0) t.loops = 1;
            t.autoKill = false; t.speedBased = false; t.playing = true;
            _lastInsert = at;
            var e = new Entry { start = at, end = at + t.Full, tween = t };
            _entries.Add(e);
            if (e.end > duration) duration = e.end;
            return this;
        }

        internal Sequence InsertCallback(float at, TweenCallback cb)
        {
            if (!active || cb == null) return this;
            _lastInsert = at;
            _entries.Add(new Entry { start = at, end = at, cb = cb });
            if (at > duration) duration = at;
            return this;
        }

        internal Sequence Prepend(Tween t)
        {
            if (!active || t == null || !t.active || t.parent != null || t == this) return this;
            float len = t.delay + (t.loops < 0 ? t.duration : t.Full);
            foreach (var e in _entries) { e.start += len; e.end += len; }
            duration += len;
            int n = _entries.Count;
            Insert(0, t);
            var added = _entries[n]; _entries.RemoveAt(n); _entries.Insert(0, added);
            return this;
        }

        internal Sequence Interval(float d) { if (active) duration += d; return this; }
        internal Sequence JoinTween(Tween t) => Insert(_lastInsert, t);
        internal Sequence JoinCallback(TweenCallback cb) => InsertCallback(_lastInsert, cb);
    }

    // DOTween's settings/controls are extension methods, so they are safe to call on null or killed tweens.
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null && t.active) { t.ease = ease; t.curve = null; } return t; }
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { if (t != null && t.active) t.curve = animCurve; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween => t.SetLoops(loops, LoopType.Restart);
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || !t.active || t.Locked) return t;
            t.loops = loops < 0 ? -1 : Math.Max(1, loops); t.loopType = loopType;
            return t;
        }
        // Copies the settings (id, ease, loops, delay, update mode) of another tween
        public static T SetAs<T>(this T t, Tween asTween) where T : Tween
        {
            // Callbacks, autoKill, the speed-based flag and the overshoot value are not copied,
            // unlike DOTween's SetAs, which copies them along with these settings.
            if (t == null || !t.active || t.Locked || asTween == null) return t;
            t.id = asTween.id; t.ease = asTween.ease; t.curve = asTween.curve; t.loops = asTween.loops; t.loopType = asTween.loopType;
            t.delay = t.delayLeft = asTween.delay; t.unscaled = asTween.unscaled; t.manual = asTween.manual; t.timeScale = asTween.timeScale;
            return t;
        }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t != null && t.active && !t.Locked) t.delay = t.delayLeft = delay; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { if (t != null && t.active && t.parent == null) t.autoKill = autoKillOnCompletion; return t; }
        public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween { if (t != null && t.active && gameObject != null) { t.link = gameObject; t.linked = true; } return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { if (t != null && t.active) t.unscaled = isIndependentUpdate; return t; }
        /// <summary>
        /// Only Manual has an effect here: Normal, Late and Fixed tweens all advance in the same
        /// per-frame step with the frame delta time, unlike DOTween, which advances Late tweens in
        /// LateUpdate and Fixed tweens in FixedUpdate.
        /// </summary>
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween
        {
            if (t != null && t.active) { t.manual = updateType == UpdateType.Manual; t.unscaled = isIndependentUpdate; }
            return t;
        }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { if (t != null && t.active && !t.Locked) t.relative = isRelative; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { if (t != null && t.active && !t.Locked) t.speedBased = isSpeedBased; return t; }
        public static T SetId<T>(this T t, object objectId) where T : Tween { if (t != null && t.active) t.id = objectId; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { if (t != null && t.active) t.target = target; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onKill = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onUpdate = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onPlay = action; return t; }
        public static T OnPause<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onPause = action; return t; }
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onRewind = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onStepComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) => s?.Insert(s.duration, t);
        public static Sequence Prepend(this Sequence s, Tween t) => s?.Prepend(t);
        public static Sequence Join(this Sequence s, Tween t) => s?.JoinTween(t);
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s?.Insert(atPosition, t);
        public static Sequence AppendInterval(this Sequence s, float interval) => s?.Interval(interval);
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s?.InsertCallback(s.duration, callback);
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) => s?.InsertCallback(atPosition, callback);
        public static Sequence JoinCallback(this Sequence s, TweenCallback callback) => s?.JoinCallback(callback);
    }

    public static class TweenExtensions
    {
        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t != null && t.active && t.playing;
        public static bool IsComplete(this Tween t) => t != null && t.active && t.completed;
        public static float Duration(this Tween t, bool includeLoops = true) => t == null || !t.active ? 0 : includeLoops ? t.Full : t.duration;
        public static float Elapsed(this Tween t, bool includeLoops = true) => t == null || !t.active ? 0 : includeLoops ? t.Position : t.local;
        public static void Kill(this Tween t, bool complete = false) => t?.DoKill(complete);
        public static void Complete(this Tween t) => t?.DoComplete(false);
        public static T Play<T>(this T t) where T : Tween { t?.DoPlay(null); return t; }
        public static void PlayForward(this Tween t) => t?.DoPlay(false);
        public static void PlayBackwards(this Tween t) => t?.DoPlay(true);
        public static T Pause<T>(this T t) where T : Tween { t?.DoPause(); return t; }
        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1)
        {
            if (t == null) return;
            if (changeDelayTo >= 0) t.delay = changeDelayTo;
            t.DoRewind(true, includeDelay);
        }
        public static void Rewind(this Tween t, bool includeDelay = true) => t?.DoRewind(false, includeDelay);
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_tweens = new();

        static DOTween()
        {
            FrameLoop.LateUpdated += Update;
            FrameLoop.Resetting += () => { foreach (var t in s_tweens.ToArray()) t.Silence(false); s_tweens.Clear(); };
        }

        static void Update()
        {
            if (s_tweens.Count == 0) return;
            foreach (var t in s_tweens.ToArray())
            {
                if (!t.active || !t.playing || t.manual || t.parent != null) continue;
                try { t.Update(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime); }
                catch (Exception e) { Debug.LogWarning("DOTween: a tween was killed after an error: " + e); t.DoKill(false); }
            }
        }

        internal static T Add<T>(T t) where T : Tween { s_tweens.Add(t); return t; }

        public static Sequence Sequence(object target = null) => Add(new Sequence { target = target });

        internal static TweenerCore<T> Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, object target = null)
            => Add(new TweenerCore<T> { getter = getter, setter = setter, endValue = endValue, duration = duration, target = target });

        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) => Make(getter, setter, endValue, duration);
        public static TweenerCore<int> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) => Make(getter, setter, endValue, duration);
        public static TweenerCore<Vector2> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) => Make(getter, setter, endValue, duration);
        public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) => Make(getter, setter, endValue, duration);
        public static TweenerCore<Color> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) => Make(getter, setter, endValue, duration);
        public static TweenerCore<float> To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float v = startValue;
            return Make(() => v, x => { v = x; setter(x); }, endValue, duration);
        }
        public static TweenerCore<float> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
            => Make(() => getter().a, a => { var c = getter(); c.a = a; setter(c); }, endValue, duration);

        static bool Matches(Tween t, object targetOrId) => targetOrId != null && (ReferenceEquals(t, targetOrId) || Equals(t.target, targetOrId) || Equals(t.id, targetOrId));

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in s_tweens.ToArray()) if (t.active && Matches(t, targetOrId)) { t.DoKill(complete); n++; }
            return n;
        }

        public static int KillAll(bool complete = false) => KillAll(complete, null);
        public static int KillAll(bool complete, params object[] idsOrTargetsToExclude)
        {
            int n = 0;
            foreach (var t in s_tweens.ToArray())
            {
                if (!t.active || (idsOrTargetsToExclude != null && Array.Exists(idsOrTargetsToExclude, x => Matches(t, x)))) continue;
                t.DoKill(complete); n++;
            }
            return n;
        }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
            => s_tweens.Exists(t => t.active && Matches(t, targetOrId) && (!alsoCheckIfIsPlaying || t.playing));

        public static int PauseAll() { int n = 0; foreach (var t in s_tweens.ToArray()) if (t.active && t.playing) { t.DoPause(); n++; } return n; }
        public static int PlayAll() { int n = 0; foreach (var t in s_tweens.ToArray()) if (t.active && !t.playing && !t.completed) { t.DoPlay(null); n++; } return n; }
    }

    public static class DOVirtual
    {
        public static TweenerCore<float> Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return DOTween.To(x => onVirtualUpdate?.Invoke(x), from, to, duration);
        }

        public static Sequence DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var s = DOTween.Sequence().AppendInterval(delay).OnStepComplete(callback);
            s.unscaled = ignoreTimeScale;
            return s;
        }
    }

    // Per-type interpolation used by value tweens.
    internal static class Ops<T>
    {
        internal static readonly Func<T, T, float, T> Lerp;
        internal static readonly Func<T, T, T> Add;
        internal static readonly Func<T, T, float> Dist;
        internal static readonly Func<T, T> Snap;

        static Ops()
        {
            object l = null, a = null, d = null, s = null;
            if (typeof(T) == typeof(float))
            {
                l = (Func<float, float, float, float>)((x, y, t) => x + (y - x) * t);
                a = (Func<float, float, float>)((x, y) => x + y);
                d = (Func<float, float, float>)((x, y) => Math.Abs(y - x));
                s = (Func<float, float>)(x => MathF.Round(x));
            }
            else if (typeof(T) == typeof(int))
            {
                l = (Func<int, int, float, int>)((x, y, t) => (int)MathF.Round(x + (y - x) * t));
                a = (Func<int, int, int>)((x, y) => x + y);
                d = (Func<int, int, float>)((x, y) => Math.Abs(y - x));
            }
            else if (typeof(T) == typeof(Vector2))
            {
                l = (Func<Vector2, Vector2, float, Vector2>)((x, y, t) => x + (y - x) * t);
                a = (Func<Vector2, Vector2, Vector2>)((x, y) => x + y);
                d = (Func<Vector2, Vector2, float>)((x, y) => (y - x).magnitude);
                s = (Func<Vector2, Vector2>)(x => new Vector2(MathF.Round(x.x), MathF.Round(x.y)));
            }
            else if (typeof(T) == typeof(Vector3))
            {
                l = (Func<Vector3, Vector3, float, Vector3>)((x, y, t) => x + (y - x) * t);
                a = (Func<Vector3, Vector3, Vector3>)((x, y) => x + y);
                d = (Func<Vector3, Vector3, float>)((x, y) => (y - x).magnitude);
                s = (Func<Vector3, Vector3>)(x => new Vector3(MathF.Round(x.x), MathF.Round(x.y), MathF.Round(x.z)));
            }
            else if (typeof(T) == typeof(Color))
            {
                // Color gets no Dist or Snap, so a speed-based Color tween keeps its speed value
                // as its duration and snapping does nothing, unlike DOTween, which turns the speed
                // into a duration.
                l = (Func<Color, Color, float, Color>)((x, y, t) => new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t));
                a = (Func<Color, Color, Color>)((x, y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a));
            }
            Lerp = (Func<T, T, float, T>)l; Add = (Func<T, T, T>)a; Dist = (Func<T, T, float>)d; Snap = (Func<T, T>)s;
        }
    }
}
