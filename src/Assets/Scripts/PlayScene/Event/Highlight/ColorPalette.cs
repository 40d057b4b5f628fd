using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The colours of the event texts
    public static class ColorPalette
    {
        /// <summary>
        /// An opaque grey-blue, about RGB 97, 115, 133 on a 0–255 scale.
        /// </summary>
        public static readonly Color Sculpin = new(0.38f, 0.45f, 0.52f, 1f);
    }
}
