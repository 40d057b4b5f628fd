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

        public static void PlaySystemSe(this SoundManager sound, AppAudioSource.Enums.SystemSeType se)
        {
            var clip = SoundManager.FindClip(se.ToString());
            if (clip != null) sound.Play(SoundType.SFX, clip, true);
        }

        // Stops the system sound's loop (the fade time is the mixer's)
        public static void StopSystemSe(this SoundManager sound, AppAudioSource.Enums.SystemSeType se, float fadeSeconds)
        {
            var clip = SoundManager.FindClip(se.ToString());
            if (clip != null) sound.Stop(SoundType.SFX, clip, fadeSeconds > 0);
        }
    }
}
