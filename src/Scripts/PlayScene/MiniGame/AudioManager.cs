using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Obmelia.PlayScene
{
    // Plays the sound effects of mini-games and events on its own audio sources (named loops can be stopped later).
    public partial class AudioManager
    {
        public enum AudioType { BGM, SFX }

        public static AudioManager _instance;

        public GameObject _root;
        public AudioSource _bgmSource;
        public readonly Dictionary<string, AudioSource> _namedSources = new();

        public static AudioManager Instance
        {
            get
            {
                if (_instance == null || _instance._root == null) _instance = new AudioManager();
                return _instance;
            }
        }

        public static AudioManager Ins => Instance;
        public static bool HasInstance => Instance != null;
        public static bool Instantiated => HasInstance;

        public AudioManager()
        {
            _root = new GameObject(nameof(AudioManager));
            Object.DontDestroyOnLoad(_root);
            _bgmSource = _root.AddComponent<AudioSource>();
            _bgmSource.loop = true;
        }

        // The option volume of the channel (full volume until the options are loaded).
        public static float Volume(AudioType type) =>
            OptionManager.SoundVolumes.ContainsKey(type == AudioType.BGM ? SoundType.Bgm : SoundType.Se)
                ? OptionManager.SoundVolume(type == AudioType.BGM ? SoundType.Bgm : SoundType.Se)
                : 1f;

        // Plays a spot's BGM playlist (the clip named after the list under Resources/BGM).
        public static void RunBGList(Enum list)
        {
            var source = Instance._bgmSource;
            source.clip = Resources.Load<AudioClip>($"BGM/{list}");
            source.volume = Volume(AudioType.BGM);
            source.Play();
        }

        public void PlayAudioClip(AudioClip clip, AudioType type)
        {
            if (type == AudioType.BGM)
            {
                _bgmSource.clip = clip;
                _bgmSource.volume = Volume(type);
                _bgmSource.Play();
            }
            else PlaySE(clip);
        }

        public void PlaySE(AudioClip clip, GameObject owner = null, bool removeAudioObject = false)
        {
            if (clip == null) return;
            var source = (owner != null ? owner : _root).AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = Volume(AudioType.SFX);
            source.Play();
            if (removeAudioObject || owner == null) Object.Destroy(source, clip.length);
        }

        public void PlaySFX(AudioClip clip) => PlaySE(clip);
        public void PlaySfx(AudioClip clip) => PlaySE(clip);
        public void PlaySFX(Enum sfxID) => PlaySE(Resources.Load<AudioClip>($"SFX/{sfxID}"));
        public void PlayTreasureEventSE() => PlaySE(Resources.Load<AudioClip>("SFX/TreasureEvent"));
        public void PlayTreasure02EventSE() => PlaySE(Resources.Load<AudioClip>("SFX/Treasure02Event"));
        public void BellChime(string name) => PlaySE(Resources.Load<AudioClip>($"SFX/Bell_{name}"));

        // Named effects: a looping one keeps playing until SFXStop(key).
        public void SFXPlay(string key, AudioClip clip, bool loop = false)
        {
            if (!_namedSources.TryGetValue(key, out var source) || source == null)
                _namedSources[key] = source = _root.AddComponent<AudioSource>();
            source.clip = clip;
            source.loop = loop;
            source.volume = Volume(AudioType.SFX);
            source.Play();
        }

        public void SFXStop(string key)
        {
            if (_namedSources.TryGetValue(key, out var source) && source != null) source.Stop();
        }
    }
}
