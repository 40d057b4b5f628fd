using Cysharp.Threading.Tasks;

namespace Obmelia.GameSystem
{
    // The system sounds of the CG events: PlayLoop starts a loop (with the one it replaces), StopLoop stops it
    public static class SoundUtility
    {
        public static AppAudioSource.Enums.SystemSeType Playing = AppAudioSource.Enums.SystemSeType.None;
        public static float Volume;

        public static void PlayLoop(AppAudioSource.Enums.SystemSeType se, AppAudioSource.Enums.SystemSeType replaced, float volume)
        {
            // Playing changes only when nothing is being replaced, or when the replaced loop is
            // the one playing. The volume and the sound apply either way.
            if (replaced == AppAudioSource.Enums.SystemSeType.None || Playing == replaced) Playing = se;
            Volume = volume;
            SoundManager.Instance?.PlaySystemSe(se);
        }

        public static async UniTask StopLoop()
        {
            // Playing clears 60 frames later, one second at 60 fps.
            await UniTask.DelayFrame(60);
            Playing = AppAudioSource.Enums.SystemSeType.None;
        }
    }
}
