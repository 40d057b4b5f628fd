using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Navigation.ViewPoint;

namespace Tuning.Character.Enemy
{
    // A vibration of the pad: one pulse a period, run a number of times
    public class Vibration
    {
        public float _period;
        public float _power;
        public int Pulses;

        public static Vibration Setup(Vibration setting) => setting;

        public void Run(int count) => RunAsync(count).Forget();

        async UniTask RunAsync(int count)
        {
            for (int i = 0; i < count; i++)
            {
                App.Instance.Haptic();
                Pulses++;
                await Waiter.Second(_period);
            }
        }
    }
}
