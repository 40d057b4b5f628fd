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
        public static async UniTask UIBlock(ScreenEffect effect, float deltaTime)
        {
            IsDimmed = true;
            // Waits at least DimSeconds, so a step of 0.5 waits 0.5 s but a step of 0.016 still
            // waits 0.3 s.
            await UniTask.Delay(System.TimeSpan.FromSeconds(Mathf.Max(DimSeconds, deltaTime)));
            // IsDimmed is true during either switch and stays true afterwards only for ShowDim.
            IsDimmed = effect == ScreenEffect.ShowDim;
        }

        public static UniTask UIBlock_Inner(ScreenEffect effect) => UIBlock(effect, Time.deltaTime);
    }
}
