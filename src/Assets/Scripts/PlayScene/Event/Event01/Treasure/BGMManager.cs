/*
 * Keeps one looping AudioSource, created on first use on an object that survives scene loads.
 * Volume changes are DOTween tweens targeted at that source, so each new play or fade kills the
 * previous tween first.
 */
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Obmelia.PlayScene
{
    // The scene's background music: plays a clip (with fade-in), fades the reserved one out.
    public class BGMManager : Singleton<BGMManager>
    {
        public AudioSource _source;

        public AudioSource Source
        {
            get
            {
                if (_source == null)
                {
                    var root = new GameObject(nameof(BGMManager));
                    Object.DontDestroyOnLoad(root);
                    _source = root.AddComponent<AudioSource>();
                    _source.loop = true;
                }
                return _source;
            }
        }

        // Name of the clip now playing (the one a later fade-out refers to).
        public string ReservedBGMName => Source.clip != null ? Source.clip.name : string.Empty;

        /// <summary>
        /// Falls back to full volume when the options hold no Bgm entry.
        /// </summary>
        public static float Volume => OptionManager.SoundVolumes.ContainsKey(SoundType.Bgm) ? OptionManager.SoundVolume(SoundType.Bgm) : 1f;

        public static void Play(AudioClip clip) => Instance.Play(clip, 0f);

        public void Play(AudioClip clip, float fadeDuration)
        {
            var source = Source;
            // A null clip, or the same clip already playing, leaves the music untouched, so
            // repeated calls don't restart it.
            if (clip == null || (source.clip == clip && source.isPlaying)) return;
            DOTween.Kill(source);
            source.clip = clip;
            // A zero or negative fade starts at full volume; otherwise the clip starts silent and
            // tweens up.
            source.volume = fadeDuration > 0f ? 0f : Volume;
            source.Play();
            if (fadeDuration > 0f) DOTween.To(() => source.volume, v => source.volume = v, Volume, fadeDuration).SetTarget(source);
        }

        public void FadeOut(string bgmName, float duration)
        {
            var source = Source;
            // A fade-out naming a clip that has since been replaced is ignored.
            if (source.clip == null || source.clip.name != bgmName) return;
            DOTween.Kill(source);
            DOTween.To(() => source.volume, v => source.volume = v, 0f, duration).SetTarget(source).OnComplete(source.Stop);
        }
    }
}
