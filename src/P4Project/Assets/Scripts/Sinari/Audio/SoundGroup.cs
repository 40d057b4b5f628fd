using System;
using Cysharp.Threading.Tasks;
using Obmelia;
using UnityEngine;

namespace Sinari.Audio
{
    // The clips an event plays: its sound effect (SE1) and its second music track (Track2)
    [Serializable]
    public class SoundGroup
    {
        public AudioClip SE1;
        public AudioClip Track2;

        // The effect plays once; while it plays its preloaded data is released, and it is loaded again when it ends
        public void PlaySE()
        {
            if (SE1 == null) return;
            PlayOnce(SE1).Forget();
        }

        static async UniTaskVoid PlayOnce(AudioClip clip)
        {
            SoundManager.Instance?.Play(SoundType.SFX, clip);
            clip.UnloadAudioData();
            await UniTask.Delay(TimeSpan.FromSeconds(Mathf.Max(clip.length, 0.1f)));
            clip.LoadAudioData();
        }

        public void StopVoice() => SoundManager.Instance?.Stop(SoundType.Voice);
    }
}
