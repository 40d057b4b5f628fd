namespace Obmelia.GameSystem
{
    // The app's sound effects played through the game's sound manager (a clip named after the effect)
    public static class AppSoundExtensions
    {
        public static void PlaySe(this SoundManager sound, AppAudioSource.Enums.SeType se)
        {
            var clip = SoundManager.FindClip(se.ToString());
            if (clip != null) sound.Play(SoundType.SFX, clip);
        }
    }
}
