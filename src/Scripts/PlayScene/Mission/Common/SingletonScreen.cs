using Cysharp.Threading.Tasks;
using UnityEngine;

namespace PelleTec.UI.Screen
{
    // The dim over the whole screen that blocks input while a mission switches screens
    public static class SingletonScreen
    {
        public const float DimSeconds = 0.3f;
        public static bool IsDimmed { get; private set; }

        // the dim shows or hides over a few frames of the given step
        public static async UniTask UIBlock(ScreenEffect_1 effect, float deltaTime)
        {
            IsDimmed = true;
            await UniTask.Delay(System.TimeSpan.FromSeconds(Mathf.Max(DimSeconds, deltaTime)));
            IsDimmed = effect == ScreenEffect_1.ShowDim;
        }

        public static UniTask UIBlock_Inner(ScreenEffect_1 effect) => UIBlock(effect, Time.deltaTime);
    }
}
