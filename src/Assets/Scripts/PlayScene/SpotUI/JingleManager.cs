using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.SaveDatas
{
    // Short jingles (elevator bell, door) played over whatever sound is on; awaiting one waits until it ends.
    public static class JingleManager
    {
        public static UniTask ForcePlay(AudioClip clip)
        {
            if (clip == null || SoundManager.Instance == null) return UniTask.CompletedTask;
            SoundManager.Instance.Play(SoundType.SFX, clip);
            return UniTask.Delay(TimeSpan.FromSeconds(clip.length));
        }
    }
}
