using System.Collections.Generic;
using R3;

namespace TR0Framework
{
    // The player's touches on the scene: whether the main touch drags, and who blocks touches for a while
    public class TouchSystem
    {
        public static TouchSystem Instance { get; } = new();

        public readonly HashSet<object> TouchBlocks = new();
        public TouchState MainTouch { get; } = new();

        public bool IsBlocked => TouchBlocks.Count > 0;

        public void TouchBlocksAdd(object owner) => TouchBlocks.Add(owner);
        public void TouchBlocksRemove(object owner) => TouchBlocks.Remove(owner);

        public class TouchState
        {
            public readonly ReactiveProperty<bool> IsDraging = new(false);
        }
    }
}
