/*
 * Keeps the chosen frame-rendering quality in a static property and applies it at once to Unity's
 * target frame rate.
 */
using UnityEngine;

namespace GPM.UI.Components
{
    // Frame-rate quality: high while the play scene runs, low elsewhere.
    public static class ActionFrameHandler
    {
        public enum FrameRenderingQuality { Low, High }

        public static FrameRenderingQuality Quality { get; private set; } = FrameRenderingQuality.Low;

        public static void SetFrameRenderingQuality(FrameRenderingQuality quality)
        {
            Quality = quality;
            // High gives 60 frames per second and Low gives 30. The starting Low value sets no
            // frame rate until this method is first called.
            Application.targetFrameRate = quality == FrameRenderingQuality.High ? 60 : 30;
        }
    }
}
