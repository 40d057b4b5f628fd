using System;
using System.Collections.Generic;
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

        public void Play(GeneralSoundID generalSoundID)
        {
            Play(SoundType.SFX, _generalSoundClips[generalSoundID]);
        }
        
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
    }
}
