using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The event scenes' music and sounds, played by the sound manager
    public static class AudioController
    {
        public static AudioClip ThemeBGM;

        public static void PlayBGM(AudioClip clip, float fadeDuration = 0f)
        {
            if (SoundManager.Instance != null && clip != null) SoundManager.Instance.PlayBGM(clip, fadeDuration).Forget();
        }

        public static void StopBGM() => SoundManager.Instance?.Stop(SoundType.BGM);

        // The heroine's theme, when one plays
        public static void StopThemeBGM()
        {
            if (SoundManager.Instance != null && ThemeBGM != null) SoundManager.Instance.Stop(SoundType.BGM, ThemeBGM);
            ThemeBGM = null;
        }

        // A sound of the event's group, by its number
        public static void Play(AudioClip[] group, int number, float volume, float delay)
        {
            if (SoundManager.Instance == null || group == null || number < 0 || number >= group.Length || group[number] == null) return;
            UniTask.Delay((int)(delay * 1000)).ContinueWith(() => SoundManager.Instance.Play(SoundType.SFX, group[number])).Forget();
        }
    }
}
