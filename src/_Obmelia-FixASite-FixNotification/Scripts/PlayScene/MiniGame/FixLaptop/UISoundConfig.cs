using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.FixLaptop
{
    // Readies a UI audio source for the clip it is about to play (a one-shot, not looped)
    public static class UISoundConfig
    {
        public static void SetConfig(AudioSource source, AudioClip clip)
        {
            source.clip = clip;
            source.loop = false;
        }
    }
}
