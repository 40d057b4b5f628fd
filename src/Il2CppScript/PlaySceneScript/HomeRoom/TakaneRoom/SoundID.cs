/*
 * Holds one sound clip made in code and named after its own field.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Home.TakaneRoom
{
    // The room's sound effects.
    public static class SoundID
    {
        /// <summary>
        /// The clip's name comes from nameof, so it reads LittleRatRoadRunning.
        /// </summary>
        public static readonly AudioClip LittleRatRoadRunning = new() { name = nameof(LittleRatRoadRunning) };
    }
}
