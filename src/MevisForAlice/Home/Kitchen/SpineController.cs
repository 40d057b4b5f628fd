using System.Collections.Generic;

namespace Obmelia.PlayScene.Home.Kitchen
{
    // The kitchen characters' spine animation states, by character index.
    public static class SpineController
    {
        public static readonly Dictionary<int, SpineAnimationState> States = new();

        public static SpineAnimationState GetAnimationState(int index) =>
            States.TryGetValue(index, out var state) ? state : States[index] = new SpineAnimationState();
    }
}
