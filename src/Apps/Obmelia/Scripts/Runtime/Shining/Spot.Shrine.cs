using UnityEngine;

namespace Obmelia.PlayScene
{
    public abstract partial class Spot
    {
        // The key number of the shortcut hinted while the player points at an object (0: none).
        public int ShortCut { get; private set; }

        public void ShowShortCut(int key) => ShortCut = key;

        public void ClearShortCut() => ShortCut = 0;

        // The scene's light at this time of day.
        public Color BackgroundColor => MDorririo.ColorTable.ByTime(TimeManager.CurrentTimeID);
    }
}
