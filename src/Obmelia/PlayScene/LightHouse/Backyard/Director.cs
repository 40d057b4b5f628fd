using System;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.LightHouse.Backyard
{
    // Opens a play-scene sector by its scene name "PlayScene.<SpotID>.Sector.<SectorID>" (the player is taken there),
    // then the backyard's pending interaction plays
    public static class Director
    {
        public static async UniTask LoadScene(string sceneName, int setPointID, bool fade)
        {
            // Parts 1 and 3 of the dot-separated name are parsed. Fewer parts throws
            // IndexOutOfRangeException, and an unknown name makes Enum.Parse throw.
            var names = sceneName.Split('.');
            var spotID = Enum.Parse<SpotID>(names[1]);
            var sectorID = (int)Enum.Parse<SectorID>(names[3]);
            var spots = SpotManager.Instance;
            // The player moves only when not already in that sector; the pending interaction plays
            // either way.
            if (spots.CurrentSpot != spotID || spots.CurrentSector != sectorID) await spots.Shortcut(spotID, sectorID);
            await BackyardHandler.Instance.PlayInteraction();
        }
    }
}
