using UnityEngine;

namespace Obmelia
{
    // Sets a channel's volume (0..1) on the mixer group of that SoundType, so every sound of the channel follows it
    public static class SoundController
    {
        public static string VolumeParameter(SoundType soundType) => soundType + "Volume";

        public static void SetVolume(SoundType soundType, float volume)
        {
            var pooler = SoundPooler.Instance;
            if (pooler == null || pooler.audioMixer == null) return;
            pooler.audioMixer.SetFloat(VolumeParameter(soundType), volume > 0.0001f ? 20f * Mathf.Log10(volume) : -80f);
        }
    }
}
