using Obmelia.PlayScene;

namespace Obmelia.UI
{
    // Plays a place's music for the time of day (clip "<place>_<time>") through the SoundManager.
    public class BackgroundMusicManager
    {
        public static BackgroundMusicManager Instance { get; } = new();

        public BackgroundMusicID? Current { get; private set; }

        public void PlayBackgroundMusic(BackgroundMusicID id, TimeID time, bool loop)
        {
            Current = id;
            if (SoundManager.Instance == null) return;
            var clip = SoundManager.FindClip($"{id}_{time}");
            if (clip != null) SoundManager.Instance.Play(SoundType.BGM, clip, loop);
        }
    }
}
