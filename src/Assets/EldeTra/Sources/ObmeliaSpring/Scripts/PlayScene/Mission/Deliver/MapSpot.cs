using System.Collections.Generic;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // A spot as the missions see it: its door, the objects taken away from it, and the spots whose people
    // appear the first time the player enters it
    public class MapSpot
    {
        public readonly SpotID ID;
        public readonly MapDoor door = new();
        public readonly List<SpotID> spawnSpotWhenFirstEnter = new();
        public readonly HashSet<HideObjectID> HiddenObjects = new();

        public MapSpot(SpotID id) => ID = id;
    }
}
