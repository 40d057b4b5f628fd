using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // The cooking sequence shown for a dish; its data's event runs when it ends
    public class CookingSequenceUI
    {
        public const float Seconds = 1f;
        public static CookingSequenceUI instance => GameSystem.Instance.Cooking;

        public ItemID Dish { get; private set; }
        public bool IsPlaying { get; private set; }

        public void Play(ItemID dish, CookHelper.CookingData data)
        {
            Dish = dish;
            IsPlaying = true;
            UniTask.Delay(System.TimeSpan.FromSeconds(Seconds)).ContinueWith(() =>
            {
                IsPlaying = false;
                data._event?.Invoke();
            }).Forget();
        }
    }
}
