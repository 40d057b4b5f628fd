// Stand-in for UnityEngine audio and particles (AudioSource, AudioListener, AudioMixer, ParticleSystem): silent, time-driven state.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    // isPlaying turns false once the clip's length has passed (unscaled time, pitch applied) unless loop is set.
    public sealed class AudioSource : Behaviour
    {
        float _startTime, _pausedAt = -1, _offset;
        bool _playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float panStereo { get; set; }
        public int priority { get; set; } = 128;
        public bool ignoreListenerPause { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public AudioClip LastOneShotClip { get; private set; }

        float Elapsed => (_pausedAt >= 0 ? _pausedAt : Time.unscaledTime - _startTime) * Math.Abs(pitch) + _offset;
        float Length => clip != null ? clip.length : 0f;
        public bool isPlaying => _playing && _pausedAt < 0 && clip != null && (loop || Elapsed < Length) && enabled && gameObject.activeInHierarchy;
        public float time
        {
            get => !_playing || clip == null ? 0f : loop && Length > 0 ? Elapsed % Length : Math.Min(Elapsed, Length);
            set { _offset = value; _startTime = Time.unscaledTime; if (_pausedAt >= 0) _pausedAt = 0; }
        }
        public int timeSamples { get => (int)(time * (clip?.frequency ?? 44100)); set => time = (float)value / (clip?.frequency ?? 44100); }

        // The host hears each clip that starts
        public static Action<AudioClip> Played;

        public void Play() { _playing = true; _pausedAt = -1; _offset = 0; _startTime = Time.unscaledTime; if (clip != null) Played?.Invoke(clip); }
        /// <summary>
        /// The delay is ignored and playback starts at once; Unity first waits that many samples at
        /// 44.1 kHz.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) { Play(); _offset = -delay * Math.Abs(pitch); }
        /// <summary>
        /// Starts now; Unity starts the clip at the given DSP time.
        /// </summary>
        public void PlayScheduled(double time) => Play();
        public void Stop() { _playing = false; _pausedAt = -1; }
        public void Pause() { if (_playing && _pausedAt < 0) _pausedAt = Time.unscaledTime - _startTime; }
        public void UnPause() { if (_pausedAt >= 0) { _startTime = Time.unscaledTime - _pausedAt; _pausedAt = -1; } }
        public void PlayOneShot(AudioClip c) { LastOneShotClip = c; if (c != null) Played?.Invoke(c); }
        /// <summary>
        /// volumeScale is dropped; Unity scales the one-shot's volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);
        /// <summary>
        /// Both overloads do nothing and raise no Played; Unity plays the clip from a temporary
        /// source at that point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        /// <summary>
        /// Has no effect on sources in this stub; in Unity it pauses each source that does not set
        /// ignoreListenerPause.
        /// </summary>
        public static bool pause { get; set; }
    }

    public sealed class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant, constantMin, constantMax;
            public MinMaxCurve(float c) { constant = constantMin = constantMax = c; }
            public MinMaxCurve(float min, float max) { constant = max; constantMin = min; constantMax = max; }
            public static implicit operator MinMaxCurve(float c) => new(c);
        }
        public struct MinMaxGradient
        {
            public Color color, colorMin, colorMax;
            public MinMaxGradient(Color c) { color = colorMin = colorMax = c; }
            public static implicit operator MinMaxGradient(Color c) => new(c);
        }
        public struct MainModule
        {
            readonly ParticleSystem _ps;
            internal MainModule(ParticleSystem ps) { _ps = ps; }
            public float duration { get => _ps._duration; set => _ps._duration = value; }
            public bool loop { get => _ps._loop; set => _ps._loop = value; }
            public bool playOnAwake { get => _ps._playOnAwake; set => _ps._playOnAwake = value; }
            public float simulationSpeed { get => _ps.playbackSpeed; set => _ps.playbackSpeed = value; }
            public MinMaxGradient startColor { get => _ps._startColor; set => _ps._startColor = value; }
            public MinMaxCurve startSize { get => _ps._startSize; set => _ps._startSize = value; }
            public MinMaxCurve startLifetime { get => _ps._startLifetime; set => _ps._startLifetime = value; }
            public MinMaxCurve startSpeed { get => _ps._startSpeed; set => _ps._startSpeed = value; }
            public MinMaxCurve startDelay { get => _ps._startDelay; set => _ps._startDelay = value; }
            public int maxParticles { get => _ps._maxParticles; set => _ps._maxParticles = value; }
            public bool useUnscaledTime { get => _ps._unscaled; set => _ps._unscaled = value; }
        }
        public struct EmissionModule
        {
            readonly ParticleSystem _ps;
            internal EmissionModule(ParticleSystem ps) { _ps = ps; }
            public bool enabled { get => _ps._emission; set => _ps._emission = value; }
            public MinMaxCurve rateOverTime { get => _ps._rate; set => _ps._rate = value; }
        }

        internal float _duration = 5f, _elapsed; internal bool _loop = true, _playOnAwake = true, _emission = true, _unscaled;
        internal MinMaxGradient _startColor = new(Color.white);
        internal MinMaxCurve _startSize = new(1f), _startLifetime = new(5f), _startSpeed = new(5f), _startDelay = new(0f), _rate = new(10f);
        internal int _maxParticles = 1000;
        float _startedAt; bool _playing, _paused;
        float Now => _unscaled ? Time.unscaledTime : Time.time;

        public MainModule main => new(this);
        public EmissionModule emission => new(this);
        public float playbackSpeed { get; set; } = 1f;
        public float time => !_playing ? 0f : _paused ? _elapsed : (Now - _startedAt) * playbackSpeed;
        public bool isPlaying => _playing && !_paused && gameObject.activeInHierarchy && (_loop || time < _duration + _startLifetime.constant);
        public bool isStopped => !isPlaying && !_paused;
        public bool isPaused => _paused;
        public bool isEmitting => isPlaying && _emission;
        /// <summary>
        /// 1 while emitting, else 0; Unity counts the live particles.
        /// </summary>
        public int particleCount => isEmitting ? 1 : 0;

        IEnumerable<ParticleSystem> Tree(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        public void Play() => Play(true);
        public void Play(bool withChildren) { foreach (var p in Tree(withChildren)) { if (!p._paused) p._startedAt = p.Now; else p._startedAt = p.Now - p._elapsed / Math.Max(p.playbackSpeed, 1e-6f); p._playing = true; p._paused = false; } }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting) { foreach (var p in Tree(withChildren)) { p._playing = false; p._paused = false; } }
        public void Pause(bool withChildren = true) { foreach (var p in Tree(withChildren)) if (p._playing) { p._elapsed = p.time; p._paused = true; } }
        public void Clear(bool withChildren = true) { }
        /// <summary>
        /// restart is ignored and time is set to t; Unity, with restart false, adds t to the
        /// current time.
        /// </summary>
        public void Simulate(float t, bool withChildren = true, bool restart = true) { foreach (var p in Tree(withChildren)) { p._playing = true; p._paused = true; p._elapsed = t; } }
        public void Emit(int count) { }
        public bool IsAlive(bool withChildren = true) => Tree(withChildren).Any(p => p.isPlaying);
    }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> _params = new();
        readonly List<AudioMixerGroup> _groups = new();
        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        /// <summary>
        /// Always true; Unity returns false for a name the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { _params[name] = value; return true; }
        /// <summary>
        /// Finds only values set here; Unity also reads exposed parameters that were never set.
        /// </summary>
        public bool GetFloat(string name, out float value) => _params.TryGetValue(name, out value);
        public bool ClearFloat(string name) => _params.Remove(name);
        // Host side: the mixer's groups (a group path is "Master/Child/...").
        public AudioMixerGroup AddGroup(string name) { var g = new AudioMixerGroup { name = name, audioMixer = this }; _groups.Add(g); return g; }
        public AudioMixerGroup[] FindMatchingGroups(string subPath) =>
            _groups.Where(g => string.IsNullOrEmpty(subPath) || g.name == subPath || g.name.EndsWith("/" + subPath, StringComparison.Ordinal) || g.name.Split('/').Contains(subPath)).ToArray();
    }
    public class AudioMixerGroup : Object { public AudioMixer audioMixer { get; internal set; } }
}
