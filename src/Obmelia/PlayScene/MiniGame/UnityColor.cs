/*
 * Each byte is masked and divided by 255, so 0xFF8000 yields red 1, green about 0.5, blue 0; bits
 * above the low 24 are dropped.
 */
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame
{
    public static class UnityColor
    {
        // 0xRRGGBB -> opaque colour
        public static Color ColorFromHex(int hex) =>
            new Color(((hex >> 16) & 0xFF) / 255f, ((hex >> 8) & 0xFF) / 255f, (hex & 0xFF) / 255f, 1f);
    }
}
