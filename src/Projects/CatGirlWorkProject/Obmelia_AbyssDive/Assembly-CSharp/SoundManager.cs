/*
 * A front end over SoundPooler: most calls here pass a SoundType channel and a clip down to the
 * pooler, which picks and drives the actual AudioSource. Clips come from serialized dictionaries
 * keyed by ID, a numbered list, or Resources paths. The shortcut region adds BGM switching that
 * stores the replaced track in _prevBgm, volume fades tweened directly on BGM sources, one tracked
 * looping effect, and effects tracked by string key.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CI.QuickSave;
using Cysharp.Threading.Tasks;
using UnityEngine;
using Utage;

namespace Obmelia
{
    public class SoundManager : OdinSingleton<SoundManager>
    {
        [SerializeField] public Dictionary<GeneralSoundID, AudioClip> _generalSoundClips;
        
        [SerializeField] public Dictionary<HSoundID, AudioClip[]> _hAudioClips;
        
        [SerializeField] public Dictionary<TimeID, AudioClip> _timeChangeAudioClips;

        public void Init()
        {
        }

        public void Play(SoundType soundType, AudioClip audioClip, bool loop = false)
        {
            SoundPooler.Instance.PlaySound(soundType, audioClip, loop);
        }
        
        /// <summary>
        /// Picks one clip at random from the ID's array and returns its length in seconds, so a
        /// caller can wait for it to end. A missing dictionary, key or array, an empty array, or a
        /// null pick all return 0 and play nothing. Random.Range with ints excludes the max, so a
        /// 3-clip array gives index 0, 1 or 2.
        /// </summary>
        public float Play(HSoundID hSoundID)
        {
            if (_hAudioClips == null)
            {
                return 0f;
            }

            if (!_hAudioClips.TryGetValue(hSoundID, out var clip) || clip == null || clip.Length == 0)
            {
                return 0f;
            }

            var selectedClip = clip[UnityEngine.Random.Range(0, clip.Length)];

            if (selectedClip != null)
            {
                var soundType = SoundType.SFX;
                
                Play(soundType, selectedClip);
                return selectedClip.length;
            }

            return 0f;
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for an ID with no entry, unlike the
        /// HSoundID overload, which returns quietly.
        /// </summary>
        public void Play(GeneralSoundID generalSoundID)
        {
            Play(SoundType.SFX, _generalSoundClips[generalSoundID]);
        }
        
        /// <summary>
        /// Like the GeneralSoundID overload, this throws for a TimeID missing from the dictionary.
        /// </summary>
        public void Play(TimeID timeID)
        {
            Play(SoundType.SFX, _timeChangeAudioClips[timeID]);
        }
        

        public void Stop(SoundType soundType)
        {
            SoundPooler.Instance.StopSound(soundType);
        }
        
        public void Stop(SoundType soundType, AudioClip audioClip, bool smooth = false)
        {
            SoundPooler.Instance.StopSound(soundType, audioClip, smooth);
        }

        public void Pause(SoundType soundType)
        {
            SoundPooler.Instance.PauseSound(soundType);
        }
        
        public void Resume(SoundType soundType)
        {
            SoundPooler.Instance.UnPauseSound(soundType);
        }

        public void SetVolume(SoundType soundType, float volume)
        {
            SoundPooler.Instance.SetVolume(soundType, volume);
        }

        #region Shortcuts used by other scenes
        public enum Channel
        {
            BGM,
            SE,
            Ambience,
            Voice,
        }

        public static SoundManager I => Instance;
        public static SoundManager Inst => Instance;
        public static SoundManager Master => Instance;

        // Numbered clips played by PlayClip
        [SerializeField] public List<AudioClip> _clips = new();

        public AudioClip _loopSfxClip;

        /// <summary>
        /// BGM, Ambience and Voice map by name; SE and any other value fall through to SFX.
        /// </summary>
        public static SoundType ToSoundType(Channel channel) => channel switch
        {
            Channel.BGM => SoundType.BGM,
            Channel.Ambience => SoundType.Ambience,
            Channel.Voice => SoundType.Voice,
            _ => SoundType.SFX,
        };

        // The emitter position does not matter to the 2D mixer
        public void PlayClip(int clipIndex, Channel channel, Transform emitter)
        {
            // Out-of-range indexes and null slots are ignored rather than throwing.
            if (clipIndex >= 0 && clipIndex < _clips.Count && _clips[clipIndex] != null)
                Play(ToSoundType(channel), _clips[clipIndex]);
        }

        // A clip from Resources by its path or name
        public void Play(string clipPath)
        {
            // Resources.Load returns null for a path that is not under a Resources folder, so an
            // unknown name plays nothing.
            var clip = Resources.Load<AudioClip>(clipPath);
            if (clip != null) Play(SoundType.SFX, clip);
        }

        public void PlaySFX(string clipName) => Play(clipName);

        // A numbered clip by its name, else a clip from Resources
        public static AudioClip FindClip(string clipName)
            => Instance._clips.Find(clip => clip != null && clip.name == clipName) ?? Resources.Load<AudioClip>(clipName);

        public static void Play(AudioClip clip) => Instance.Play(SoundType.SFX, clip);

        public void PreLoad(params AudioClip[] clips) { }

        public void PlayOneShot(AudioClip clip) => Play(SoundType.SFX, clip);

        // The event scenes' music: the BGM fades to volume (0..100) over duration, and stops there when asked
        public static async UniTask StartFadeBgm(int volume, float duration, bool stop, CancellationToken token)
        {
            var pooler = SoundPooler.Instance;
            // The tween target is volume/100, so 50 fades to 0.5. Every source in the BGM list is
            // tweened, whether or not it is playing. ToArray copies the list first, so changes to
            // it during the loop can't break iteration.
            if (pooler != null && pooler.ActiveAudioSources.TryGetValue(SoundType.BGM, out var sources))
                foreach (var source in sources.ToArray())
                    DG.Tweening.DOTween.To(() => source.volume, v => source.volume = v, volume / 100f, duration);
            // Waits the full duration regardless of the tweens. A cancelled token throws
            // OperationCanceledException here, so the stop below is skipped.
            await UniTask.Delay(TimeSpan.FromSeconds(duration), cancellationToken: token);
            // The channel is stopped only for a fade to 0 with stop set. A fade to any other
            // volume leaves BGM playing at that level.
            if (stop && volume == 0 && Instance != null) Instance.Stop(SoundType.BGM);
        }

        public static void SwitchBgm(AudioClip clip, float fadeDuration = 0f)
        {
            // Fire-and-forget. The old track fades out only when a positive duration is given, and
            // nothing happens before the singleton exists.
            if (Instance != null) Instance.PlayBGM(clip, fadeDuration, smooth: fadeDuration > 0f).Forget();
        }

        /// <summary>
        /// Passing a float selects the pooler's pitch overload, which never loops. With pitchRandom
        /// 0.1 the pitch lands anywhere in 0.9..1.1.
        /// </summary>
        public void PlaySE(AudioClip clip, float pitchRandom = 0f)
            => SoundPooler.Instance.PlaySound(SoundType.SFX, clip, 1f + UnityEngine.Random.Range(-pitchRandom, pitchRandom));

        public void StartSound(AudioClip clip) => Play(SoundType.SFX, clip, true);

        public void StopSound(AudioClip clip) => Stop(SoundType.SFX, clip);

        // Stops the current BGM (fading it out over fadeDuration when smooth) and plays the new one
        public async UniTask PlayBGM(AudioClip clip, float fadeDuration = 0f, bool loop = true, bool smooth = false, CancellationToken token = default)
        {
            var pooler = SoundPooler.Instance;
            var alreadyPlaying = false;
            // Each playing BGM source with a different clip is stopped, faded over the pooler's
            // fixed 0.5 s when smooth, and its clip is saved to _prevBgm. If a source already
            // plays this clip, it is kept and no second copy starts.
            if (pooler.ActiveAudioSources.TryGetValue(SoundType.BGM, out var sources))
                foreach (var source in sources.ToArray())
                    if (source.isPlaying && source.clip != clip)
                    {
                        _prevBgm = source.clip;
                        Stop(SoundType.BGM, source.clip, smooth);
                    }
                    else if (source.isPlaying) alreadyPlaying = true;

            // This wait is separate from the pooler's fade. A cancelled token throws here, and the
            // new track never starts.
            if (fadeDuration > 0f)
                await UniTask.Delay(TimeSpan.FromSeconds(fadeDuration), cancellationToken: token);

            if (!alreadyPlaying) Play(SoundType.BGM, clip, loop);
        }

        public static void PlaySfx(AudioClip clip) => Instance.Play(SoundType.SFX, clip);

        public static void PlayOneShotSfx(AudioClip clip) => Instance.Play(SoundType.SFX, clip);

        public static void SoundPlay(string clipName) => Instance.Play(clipName);

        // Loops an effect (one at a time) with its volume scaled to 0..1
        public static void PlayLoopVolumeScaleSfx(AudioClip clip, float volumeScale)
        {
            // Only one tracked loop exists at a time, so the previous one is stopped first.
            StopLoopSfx();
            Instance._loopSfxClip = clip;
            Instance.Play(SoundType.SFX, clip, true);
            // Volume is set after Play because the pooler resets each source it starts to volume
            // 1. For example, 1.5 clamps to 1 and -0.2 to 0. If no playing source is found, the
            // loop keeps volume 1.
            var source = SoundPooler.Instance.GetPlayingSource(SoundType.SFX, clip);
            if (source != null) source.volume = Mathf.Clamp01(volumeScale);
        }

        // The music a story event replaced, played again when it ends
        public AudioClip _prevBgm;

        public bool IsPlayBGM(AudioClip clip) => SoundPooler.Instance.GetPlayingSource(SoundType.BGM, clip) != null;

        public void ReturnPrevBGM()
        {
            // When nothing was recorded, the whole BGM channel stops instead.
            if (_prevBgm != null) PlayBGM(_prevBgm).Forget();
            else Stop(SoundType.BGM);
            _prevBgm = null;
        }

        public void PlayAudioClip(AudioClip clip, Obmelia.PlayScene.AudioManager.AudioType type)
        {
            // BGM goes through PlayBGM, so the current track is stopped and recorded. Every other
            // type plays once on SFX.
            if (type == Obmelia.PlayScene.AudioManager.AudioType.BGM) PlayBGM(clip).Forget();
            else Play(SoundType.SFX, clip);
        }

        // An effect played on its owner, its source removed when it ends
        public void PlaySE(AudioClip clip, GameObject owner, bool removeAudioObject = false) => Play(SoundType.SFX, clip);

        public void PlaySFX(AudioClip clip) => Play(SoundType.SFX, clip);
        /// <summary>
        /// The enum value's name forms the Resources path, so a value named Hit loads SFX/Hit.
        /// </summary>
        public void PlaySFX(Enum sfxID) => Play($"SFX/{sfxID}");
        public void PlayTreasureEventSE() => Play("SFX/TreasureEvent");
        public void PlayTreasure02EventSE() => Play("SFX/Treasure02Event");
        public void BellChime(string name) => Play($"SFX/Bell_{name}");

        // Named effects: a looping one keeps playing until SFXStop(key).
        public readonly Dictionary<string, AudioClip> _namedClips = new();

        public void SFXPlay(string key, AudioClip clip, bool loop = false)
        {
            // Stopping first makes a reused key replace its earlier clip. Stop matches by clip, so
            // it halts every SFX source playing that clip, not only the one this key started.
            SFXStop(key);
            _namedClips[key] = clip;
            Play(SoundType.SFX, clip, loop);
        }

        public void SFXStop(string key)
        {
            // An unknown key does nothing.
            if (_namedClips.Remove(key, out var clip) && clip != null) Stop(SoundType.SFX, clip);
        }

        public static void StopLoopSfx()
        {
            // Does nothing when no loop is tracked.
            if (Instance._loopSfxClip == null) return;
            Instance.Stop(SoundType.SFX, Instance._loopSfxClip);
            Instance._loopSfxClip = null;
        }
        #endregion
    }
}
