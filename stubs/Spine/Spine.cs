// Stand-in for the Spine runtime (namespace Spine): skeleton data, skins, slots and an AnimationState advanced in frame time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string Name { get; }
        public float Duration { get; set; }
        public List<Event> Events { get; } = new();
        public Animation(string name, float duration) { Name = name; Duration = duration; }
        public override string ToString() => Name;
    }

    public class Skin
    {
        public string Name { get; }
        public Skin(string name) => Name = name;
        public override string ToString() => Name;
    }

    public class EventData
    {
        public string Name { get; }
        public int Int { get; set; }
        public float Float { get; set; }
        public string String { get; set; }
        public EventData(string name) => Name = name;
        public override string ToString() => Name;
    }

    public class Event
    {
        public EventData Data { get; }
        public float Time { get; }
        public int Int { get; set; }
        public float Float { get; set; }
        public string String { get; set; }
        public Event(float time, EventData data) { Time = time; Data = data; Int = data.Int; Float = data.Float; String = data.String; }
        public override string ToString() => Data.Name;
    }

    public class SkeletonData
    {
        public string Name { get; set; }
        public List<Animation> Animations { get; } = new();
        public List<Skin> Skins { get; } = new();
        public Animation FindAnimation(string name) => Animations.Find(a => a.Name == name);
        public Skin FindSkin(string name) => Skins.Find(s => s.Name == name);
    }

    public class Skeleton
    {
        public SkeletonData Data { get; }
        public Skin Skin { get; private set; }
        public float R = 1, G = 1, B = 1, A = 1, ScaleX = 1, ScaleY = 1;
        // slot name -> attachment name set at run time (setup pose = none)
        public Dictionary<string, string> Attachments { get; } = new();
        // layer -> animation played through PlayAnimation (SkeletonMecanim)
        public Dictionary<int, Animation> Layers { get; } = new();
        public Skeleton(SkeletonData data) => Data = data;

        public void SetSkin(Skin skin) => Skin = skin;
        /// <summary>
        /// A skin name missing from the skeleton data gets a new, empty Skin of that name here,
        /// unlike the Spine runtime, which throws ArgumentException.
        /// </summary>
        public void SetSkin(string skinName) => SetSkin(Data?.FindSkin(skinName) ?? new Skin(skinName));
        public void SetSlotsToSetupPose() => Attachments.Clear();
        public void SetAttachment(string slotName, string attachmentName) => Attachments[slotName] = attachmentName;
        public void SetColor(Color c) { R = c.r; G = c.g; B = c.b; A = c.a; }

        // Plays an animation on a layer; returns its play time at the given speed (0 when none).
        public float PlayAnimation(Animation animation, int layer, float speed, float transition)
        {
            if (animation == null) return 0f;
            Layers[layer] = animation;
            return speed > 0f ? animation.Duration / speed : animation.Duration;
        }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public int TrackIndex { get; internal set; }
        public bool Loop { get; set; }
        public float TrackTime { get; set; }
        public float TimeScale { get; set; } = 1f;
        public float Delay { get; set; }
        public float MixDuration { get; set; }
        public float AnimationStart { get; set; }
        public float AnimationEnd { get; set; }
        public TrackEntry Next { get; internal set; }
        /// <summary>
        /// TrackTime is compared with AnimationEnd alone here, while the Spine runtime compares it
        /// with AnimationEnd minus AnimationStart, so the two differ once AnimationStart is set.
        /// </summary>
        public bool IsComplete => TrackTime >= AnimationEnd;
        internal float nextComplete;
        internal bool ended;
        public event AnimationState.TrackEntryDelegate Start, End, Complete;
        public event AnimationState.TrackEntryEventDelegate Event;
        internal void OnStart() => Start?.Invoke(this);
        internal void OnEnd() => End?.Invoke(this);
        internal void OnComplete() => Complete?.Invoke(this);
        internal void OnEvent(Event e) => Event?.Invoke(this, e);
        public override string ToString() => Animation?.Name ?? "<none>";
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
        public event TrackEntryDelegate Start, End, Complete;
        public event TrackEntryEventDelegate Event;
        public float TimeScale { get; set; } = 1f;
        public SkeletonData Data { get; }
        readonly Dictionary<int, TrackEntry> _tracks = new();
        static readonly Animation EmptyAnimation = new("<empty>", 0f);

        public AnimationState(SkeletonData data) => Data = data;

        // Animation by name from the skeleton data, else a 1 s animation of that name.
        Animation Find(string name) => Data?.FindAnimation(name) ?? new Animation(name, 1f);

        public TrackEntry GetCurrent(int trackIndex) => _tracks.TryGetValue(trackIndex, out var e) ? e : null;

        /// <summary>
        /// An animation name missing from the skeleton data plays a made-up 1 s animation here,
        /// unlike the Spine runtime, which throws ArgumentException.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) => SetAnimation(trackIndex, Find(animationName), loop);
        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null) throw new ArgumentNullException(nameof(animation));
            var entry = NewEntry(trackIndex, animation, loop);
            Begin(trackIndex, entry);
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay) => AddAnimation(trackIndex, Find(animationName), loop, delay);
        public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
        {
            var last = GetCurrent(trackIndex);
            if (last == null) { var first = SetAnimation(trackIndex, animation, loop); first.Delay = Math.Max(0f, delay); return first; }
            while (last.Next != null) last = last.Next;
            var entry = NewEntry(trackIndex, animation, loop);
            // delay <= 0: start when the previous entry's animation ends (plus delay)
            entry.Delay = delay <= 0f ? Math.Max(0f, last.AnimationEnd - last.AnimationStart + delay) : delay;
            last.Next = entry;
            return entry;
        }

        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            var e = SetAnimation(trackIndex, EmptyAnimation, false);
            e.MixDuration = mixDuration;
            return e;
        }

        public TrackEntry AddEmptyAnimation(int trackIndex, float mixDuration, float delay)
        {
            var e = AddAnimation(trackIndex, EmptyAnimation, false, delay);
            e.MixDuration = mixDuration;
            return e;
        }

        public void ClearTrack(int trackIndex)
        {
            var e = GetCurrent(trackIndex);
            if (e == null) return;
            _tracks.Remove(trackIndex);
            Finish(e);
        }

        public void ClearTracks() { foreach (var i in new List<int>(_tracks.Keys)) ClearTrack(i); }

        /// <summary>
        /// Timeline events and Complete are raised from Update in this stub, whereas the Spine
        /// runtime raises them when the state is applied to a skeleton.
        /// </summary>
        public void Update(float delta)
        {
            foreach (var index in new List<int>(_tracks.Keys))
            {
                var e = GetCurrent(index);
                if (e == null) continue;
                if (e.Delay > 0f) { e.Delay -= delta * TimeScale; if (e.Delay > 0f) continue; }
                float before = e.TrackTime;
                e.TrackTime += delta * TimeScale * e.TimeScale;
                Advance(e, before);
                var next = e.Next;
                if (next != null && GetCurrent(index) == e && e.TrackTime >= next.Delay)
                {
                    next.Delay = 0f;
                    Begin(index, next);
                }
            }
        }

        void Advance(TrackEntry e, float before)
        {
            float duration = e.AnimationEnd - e.AnimationStart;
            bool loops = e.Loop && duration > 0f;
            int k1 = loops ? (int)MathF.Floor(e.TrackTime / duration) : 0;
            for (int k = loops ? (int)MathF.Floor(before / duration) : 0; k <= k1; k++)
                foreach (var ev in e.Animation.Events)
                {
                    float t = ev.Time + k * duration;
                    if (t >= before && t < e.TrackTime) { e.OnEvent(ev); Event?.Invoke(e, ev); }
                }
            while (!e.ended && e.TrackTime >= e.nextComplete)
            {
                e.OnComplete(); Complete?.Invoke(e);
                if (e.Loop && duration > 0f) e.nextComplete += duration;
                else Finish(e);
            }
        }

        TrackEntry NewEntry(int trackIndex, Animation animation, bool loop) => new()
        {
            Animation = animation, TrackIndex = trackIndex, Loop = loop,
            AnimationEnd = animation.Duration, nextComplete = animation.Duration
        };

        void Begin(int trackIndex, TrackEntry entry)
        {
            var old = GetCurrent(trackIndex);
            if (old != null && old != entry) Finish(old);
            _tracks[trackIndex] = entry;
            entry.OnStart(); Start?.Invoke(entry);
        }

        void Finish(TrackEntry e)
        {
            if (e.ended) return;
            e.ended = true;
            e.OnEnd(); End?.Invoke(e);
        }
    }
}
