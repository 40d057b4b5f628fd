/*
 * Plays, stops, pauses and fades sounds through pools of AudioSources, one pool per SoundType,
 * where a pool's sources are the AudioSource components under its AttachObject. Init must run
 * first. It routes each pool's template source to the mixer group named after its SoundType,
 * creates the ActiveAudioSources lists that PlaySound writes to, and calls AddAudioSource for each
 * pool. PlaySound asks GetAudioSource for a free source, grows a resizable pool when none is free,
 * and records the source it starts for GetPlayingSource. Fades run as DOTween sequences, one per
 * source in AudioSourceSequences, and each new sequence kills the previous one.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;
using System;
using System.Threading.Tasks;

namespace Obmelia
{
    public class SoundPooler : MonoBehaviourSingleton<SoundPooler>
    {
        /// <summary>
        /// Decides what happens when a pool is asked for a clip it cannot freely play. With Ignore,
        /// a clip already playing in the pool is not started again. With ForcePlay, the chosen
        /// source is stopped and restarted, and a full pool that cannot grow takes its first source
        /// even while it is busy.
        /// </summary>
        public enum LimitedSoundPlayOption
        {
            Ignore,
            ForcePlay,
        }

        /// <summary>
        /// One pool's settings. AudioSource is the template whose output group Init sets, and whose
        /// GameObject AddAudioSource passes to AttachChild Size times per growth step.
        /// </summary>
        [Serializable]
        public class SoundPool
        {
            public SoundType SoundType;
            public GameObject AttachObject;
            public AudioSource AudioSource;
            public int Size;
            
            public bool Resizable;
            public LimitedSoundPlayOption PlayOption;
        }

        [SerializeField] public List<SoundPool> _soundPools;
        
        /// <summary>
        /// Per SoundType, the sources PlaySound has started. Entries are added and never removed,
        /// and keys exist only for pools Init has seen.
        /// </summary>
        public readonly Dictionary<SoundType, List<AudioSource>> ActiveAudioSources = new();
        /// <summary>
        /// The current fade per source. Entries are replaced by each new fade but never removed.
        /// </summary>
        public readonly Dictionary<AudioSource, Sequence> AudioSourceSequences = new();

        public void Init()
        {
            foreach (var pool in _soundPools)
            {
                // FindMatchingGroups returns an array, so a SoundType with no matching mixer group
                // makes the [0] index throw and stops Init partway through.
                pool.AudioSource.outputAudioMixerGroup = gameManager.audioMixer.FindMatchingGroups(pool.SoundType.ToString())[0];
                if (!ActiveAudioSources.ContainsKey(pool.SoundType))
                {
                    ActiveAudioSources[pool.SoundType] = new();
                }
            
                // If two pools share a SoundType, AddAudioSource picks the first of them, so that
                // pool is grown once per duplicate.
                AddAudioSource(pool.SoundType);
            }
        }

        public void AddAudioSource(SoundType soundType)
        {
            if (!_soundPools.Any()) return;
            
            // First throws when no pool has this SoundType, unlike the FirstOrDefault checks
            // elsewhere.
            var pool = _soundPools.First(x => x.SoundType == soundType);
            
            for (var i = 0; i < pool.Size; ++i)
            {
                pool.AttachObject.AttachChild(pool.AudioSource.gameObject);
            }
        }

        /// <summary>
        /// Plays the clip with pitch 1 and optional looping. Call Init before this, because the
        /// ActiveAudioSources lookup below throws for a SoundType Init never registered.
        /// </summary>
        public void PlaySound
            (SoundType soundType, AudioClip audioClip, bool loop = false)
        {
            if (!_soundPools.Any()) return;
            
            var pool = _soundPools.FirstOrDefault(x => x.SoundType == soundType);
            if (pool == null) return;

            var emptySource = GetAudioSource(soundType, audioClip);

            if (emptySource == null)
            {
                // With Ignore, GetAudioSource returns null both when this clip is already playing
                // and when every source is busy. GetPlayingSource tells these apart: only the
                // second case grows the pool. ForcePlay always grows the pool when no source came
                // back.
                if (pool.Resizable && (pool.PlayOption != LimitedSoundPlayOption.Ignore || GetPlayingSource(soundType, audioClip) == null))
                {
                    AddAudioSource(pool.SoundType);
                    // Takes the last child that is idle or has no clip, which is normally one just
                    // attached. Last throws if no such child exists.
                    emptySource = 
                        pool.AttachObject.GetComponentsInChildren<AudioSource>()
                        .Last(x => x.clip == null || x.isPlaying == false);
                }
            }

            // ForcePlay may have received a busy source from the non-resizable fallback in
            // GetAudioSource. Stopping it first makes Play restart that source with the new clip.
            if (pool.PlayOption == LimitedSoundPlayOption.ForcePlay && emptySource != null)
                emptySource.Stop();
            
            if (emptySource != null)
            {
                if (!ActiveAudioSources[pool.SoundType].Contains(emptySource))
                    ActiveAudioSources[pool.SoundType].Add(emptySource);
                // Volume and pitch are reset because earlier fades or pitched plays leave their
                // values on the reused source.
                emptySource.volume = 1;
                emptySource.pitch = 1;
                emptySource.clip = audioClip;
                emptySource.loop = loop;
                emptySource.Play();
            }
        }
        
        /// <summary>
        /// Same selection and growth as the looping overload, but it sets the given pitch and never
        /// loops.
        /// </summary>
        public void PlaySound
            (SoundType soundType, AudioClip audioClip, float pitch = 1f)
        {
            if (!_soundPools.Any()) return;
            
            var pool = _soundPools.FirstOrDefault(x => x.SoundType == soundType);
            if (pool == null) return;

            var emptySource = GetAudioSource(soundType, audioClip);

            if (emptySource == null)
            {
                if (pool.Resizable && (pool.PlayOption != LimitedSoundPlayOption.Ignore || GetPlayingSource(soundType, audioClip) == null))
                {
                    AddAudioSource(pool.SoundType);
                    emptySource = 
                        pool.AttachObject.GetComponentsInChildren<AudioSource>()
                            .Last(x => x.clip == null || x.isPlaying == false);
                }
            }
            
            if (pool.PlayOption == LimitedSoundPlayOption.ForcePlay && emptySource != null)
                emptySource.Stop();
            
            if (emptySource != null)
            {
                if (!ActiveAudioSources[pool.SoundType].Contains(emptySource))
                    ActiveAudioSources[pool.SoundType].Add(emptySource);
                emptySource.volume = 1;
                emptySource.pitch = pitch;
                emptySource.clip = audioClip;
                emptySource.loop = false;
                emptySource.Play();
            }
        }

        /// <summary>
        /// Returns a source for the clip, or null. Null means either that the request is ignored or
        /// that no source is free, and callers decide whether to grow the pool. isPlaying is false
        /// for paused sources, so a paused source counts as free here and can be taken over.
        /// </summary>
        public AudioSource GetAudioSource(SoundType soundType, AudioClip audioClip)
        {
            if (!_soundPools.Any()) return null;
            var pool = _soundPools.FirstOrDefault(x => x.SoundType == soundType);
            if (pool == null) return null;

            AudioSource emptySource;

            switch (pool.PlayOption)
            {
                case LimitedSoundPlayOption.Ignore:
                    emptySource = pool.AttachObject
                        .GetComponentsInChildren<AudioSource>()
                        .LastOrDefault(x => x.clip == audioClip && x.isPlaying);
                    // A live copy of the same clip means an Ignore pool drops this request.
                    if (emptySource != null) return null;
                    emptySource = pool.AttachObject
                        .GetComponentsInChildren<AudioSource>()
                        .LastOrDefault(x => x.isPlaying == false);
                    break;
                
                case LimitedSoundPlayOption.ForcePlay:
                    emptySource = pool.AttachObject
                        .GetComponentsInChildren<AudioSource>()
                        .LastOrDefault(x => x.isPlaying == false);
                    // Only a non-resizable pool steals a busy source here. A resizable pool
                    // returns null so that PlaySound grows it instead.
                    if (emptySource == null && !pool.Resizable)
                        emptySource = pool.AttachObject.GetComponentsInChildren<AudioSource>().FirstOrDefault();
                    break;
                
                default:
                    emptySource = pool.AttachObject
                        .GetComponentsInChildren<AudioSource>()
                        .LastOrDefault(x => x.isPlaying == false);
                    break;
            }
            return emptySource;
        }

        /// <summary>
        /// Stops every playing source in the pool that has a clip, whatever the clip is. Running
        /// fades are not killed.
        /// </summary>
        public void StopSound(SoundType soundType)
        {
            if (!_soundPools.Any()) return;
            var pool = _soundPools.FirstOrDefault(x => x.SoundType == soundType);
            if (pool == null) return;
            
            var foundSources = pool.AttachObject.GetComponentsInChildren<AudioSource>().Where(x => x.clip != null).ToList();
            foreach (var source in foundSources.Where(source => source.isPlaying))
            {
                source.Stop();
            }
        }
        
        /// <summary>
        /// Stops each playing source in the pool that holds this clip, either at once or with a 0.5
        /// s fade. As an async void method, callers cannot await it.
        /// </summary>
        public async void StopSound(SoundType soundType, AudioClip audioClip, bool smooth)
        {
            if (!_soundPools.Any()) return;
            var pool = _soundPools.First(x => x.SoundType == soundType);
            
            var foundSources = pool.AttachObject.GetComponentsInChildren<AudioSource>().Where(x => x.clip == audioClip).ToList();
            foreach (var source in foundSources.Where(source => source.isPlaying))
            {
                if (smooth)
                {
                    if (AudioSourceSequences.TryGetValue(source, out var sequence))
                    {
                        sequence.Kill();
                    }

                    AudioSourceSequences[source] = DOTween.Sequence();

                    // The volume is captured before the fade and restored after Stop, so the
                    // source is not left at 0. If an earlier fade was killed mid-way, the captured
                    // value is that partial volume.
                    var originalVolume = source.volume;
                    
                    AudioSourceSequences[source].Append(source
                        .DOFade(0f, 0.5f));
                    
                    AudioSourceSequences[source].AppendCallback(() =>
                    {
                        source.Stop();
                        source.volume = originalVolume;
                    });

                    // SetUpdate(true) makes the fade run on unscaled time, so it still finishes
                    // while the game's time scale is 0.
                    AudioSourceSequences[source]
                        .SetUpdate(true);
                    
                    AudioSourceSequences[source].Play();
                }
                else
                {
                    source.Stop();
                }
                // Yields a frame after each source, so a pool with three matching sources finishes
                // issuing its stops over three frames.
                await Cysharp.Threading.Tasks.UniTask.Yield();
            }
        }

        public void PauseSound(SoundType soundType)
        {
            if (!_soundPools.Any()) return;
            var pool = _soundPools.FirstOrDefault(x => x.SoundType == soundType);
            if (pool == null) return;
            
            // Only sources that are playing are paused, so an idle source with a clip stays as it
            // is.
            var foundSources = pool.AttachObject.GetComponentsInChildren<AudioSource>().Where(x => x.clip != null).ToList();
            foreach (var source in foundSources.Where(source => source.isPlaying))
            {
                source.Pause();
            }
        }
        
        public void UnPauseSound(SoundType soundType)
        {
            if (!_soundPools.Any()) return;
            var pool = _soundPools.FirstOrDefault(x => x.SoundType == soundType);
            if (pool == null) return;
            
            
            var foundSources = pool.AttachObject.GetComponentsInChildren<AudioSource>().Where(x => x.clip != null).ToList();
            // Any source with a clip that is not playing is picked here, including ones that
            // finished or were stopped, not only the ones PauseSound paused.
            foreach (var source in foundSources.Where(source => source.isPlaying == false))
            {
                source.UnPause();
            }
        }
        
        /// <summary>
        /// Fades every playing source of the pool to the given volume over 0.1 s.
        /// </summary>
        public void SetVolume(SoundType soundType, float volume)
        {
            if (!_soundPools.Any()) return;
            var pool = _soundPools.FirstOrDefault(x => x.SoundType == soundType);
            if (pool == null) return;

            var foundSources = pool.AttachObject
                .GetComponentsInChildren<AudioSource>()
                .Where(x => x.clip != null && x.isPlaying)
                .ToList();
            
            foreach (var source in foundSources)
            {
                if (AudioSourceSequences.TryGetValue(source, out var sequence))
                {
                    sequence.Kill();
                }

                AudioSourceSequences[source] = DOTween.Sequence();

                // Item1 is the fade duration and Item2 the target volume.
                var tweenerSetOption = (0.1f, volume);
                var originalVolume = source.volume;

                AudioSourceSequences[source].Append(source.
                    DOFade(tweenerSetOption.Item2, tweenerSetOption.Item1));

                // A target of 0 or less ends with a stop. For example, a source at 0.8 given
                // volume 0 fades to 0 in 0.1 s, then stops and is set back to 0.8 for its next
                // use.
                if(tweenerSetOption.Item2 <= 0f)
                    AudioSourceSequences[source].AppendCallback(() => 
                    { 
                        source.Stop();
                        source.volume = originalVolume;
                    });
                
                AudioSourceSequences[source]
                    .SetUpdate(true);
                    
                AudioSourceSequences[source].Play();
            }
        }

        // The mixer whose groups (named after SoundType) the pools play through; held here in this build
        [SerializeField] public AudioMixer audioMixer;
        /// <summary>
        /// Init reads the mixer through this property, so it resolves to this component's own
        /// audioMixer.
        /// </summary>
        public SoundPooler gameManager => this;

        /// <summary>
        /// Sees only sources that PlaySound started, and returns null for a SoundType that Init
        /// never registered.
        /// </summary>
        public AudioSource GetPlayingSource(SoundType soundType, AudioClip audioClip)
            => ActiveAudioSources.TryGetValue(soundType, out var sources) ? sources.LastOrDefault(x => x.clip == audioClip && x.isPlaying) : null;
    }
}
