using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene
{
    // The day counter turns from yesterday to today (TimeManager has already counted the new day)
    public partial class DayChangeUI
    {
        public UniTask PlayAnimation()
        {
            int today = TimeManager.Instance.CurrentDay;
            return Show(today - 1, today);
        }

        public UniTask PlayAnimationAndSound()
        {
            var sound = SoundManager.Instance;
            if (sound != null && sound._timeChangeAudioClips != null && sound._timeChangeAudioClips.ContainsKey(TimeID.Morning))
                sound.Play(TimeID.Morning);
            return PlayAnimation();
        }
    }
}
