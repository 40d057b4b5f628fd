using System.Collections.Generic;

namespace Obmelia.PlayScene
{
    // The play scene's virtual cameras: the one in use, and the blend time of each priority range
    public static class ProCamera
    {
        public class Settings
        {
            public readonly int[] VirtualCameraPriorityRanges = { 0, 10, 20 };
        }

        public class Blend
        {
            public float Time;
        }

        public class Brain
        {
            public readonly Blend _defaultBlend = new();
        }

        static readonly Dictionary<int, Brain> Brains = new();

        public static int CurrentVirtualCamera { get; private set; }

        public static Brain GetPriorityBrain(int priorityRange) =>
            Brains.TryGetValue(priorityRange, out var brain) ? brain : Brains[priorityRange] = new Brain();

        public static void SwitchToVirtualCamera(int index) => CurrentVirtualCamera = index;
    }
}
