using Cysharp.Threading.Tasks;

namespace Obmelia.GameSystem
{
    // The system sounds of the CG events: nia starts a loop (with the one it replaces), nic stops it
    public static class SoundUtility
    {
        public static AppAudioSource.Enums.SystemSeType Playing = AppAudioSource.Enums.SystemSeType.None;
        public static float Volume;

        public static void nia(AppAudioSource.Enums.SystemSeType se, AppAudioSource.Enums.SystemSeType replaced, float volume)
        {
            if (replaced == AppAudioSource.Enums.SystemSeType.None || Playing == replaced) Playing = se;
            Volume = volume;
            SoundManager.Instance?.PlaySystemSe(se);
        }

        public static async UniTask nic()
        {
            await UniTask.DelayFrame(60);
            Playing = AppAudioSource.Enums.SystemSeType.None;
        }
    }
}
