using System.Collections.Generic;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // The map of the missions: its spots (made on first use) and the season
    public class MissionMap
    {
        readonly Dictionary<SpotID, MapSpot> _spots = new();

        public TimeID CurTime => ValvoMex.PlayScene.TimeManager.instance.curTimeID;

        public MapSpot GetSpot(SpotID spotID) => _spots.TryGetValue(spotID, out var spot) ? spot : _spots[spotID] = new MapSpot(spotID);

        public MapSpot GetObmeliaShrine() => GetSpot(SpotID.Shrine);

        // Takes the object away from the spot; false when it was already gone
        public bool HideHideObject(SpotID spotID, HideObjectID objectID) => GetSpot(spotID).HiddenObjects.Add(objectID);
    }
}
