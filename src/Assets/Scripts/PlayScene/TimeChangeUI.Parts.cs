using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene
{
    // The hill turns from the current time of day to the next one
    public partial class TimeChangeUI
    {
        public UniTask DoAnimation()
        {
            var from = TimeManager.Instance.CurrentTime;
            var sound = SoundManager.Instance;
            if (sound != null && sound._timeChangeAudioClips != null && sound._timeChangeAudioClips.ContainsKey(from + 1))
                sound.Play(from + 1);
            return Show(from, from + 1);
        }
    }
}
