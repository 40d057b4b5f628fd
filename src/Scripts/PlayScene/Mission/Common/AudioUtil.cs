using Obmelia;

namespace PelleTec.UI.Simple
{
    // The system sounds of the UI, played as the game's general sounds (a popup opens with the click sound)
    public static class AudioUtil
    {
        public static void Play(SystemSoundID soundID)
        {
            var sound = SoundManager.Instance;
            if (sound != null && sound._generalSoundClips != null && sound._generalSoundClips.ContainsKey(GeneralSoundID.Click)) sound.Play(GeneralSoundID.Click);
        }
    }
}
