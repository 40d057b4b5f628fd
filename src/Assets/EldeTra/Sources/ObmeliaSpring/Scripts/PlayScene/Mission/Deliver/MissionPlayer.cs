using System.Linq;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // The player as the missions see it: where it stands (the mission areas named by their spot), its items and stories
    public class MissionPlayer
    {
        public readonly MoveController moveController = new();
        public readonly MissionPlayerData data = new();

        // The shrine's main sector (the torii) is its entrance
        public static readonly (SpotID Spot, int Sector) ShrineEntrance = (SpotID.Shrine, (int)SectorID.Main);

        // The spot the player stands at
        public SpotID CurrentSpotID
        {
            get
            {
                var spots = SpotManager.Instance;
                if (spots == null) return SpotID.None;
                return (spots.CurrentSpot, spots.CurrentSector) == ShrineEntrance ? SpotID.ObmeliaShrine_Entrance : spots.CurrentSpot;
            }
        }

        // Puts the player at the spot (the area whose entrance it is, when it is one); the player's processes run on arrival
        public void TelPortInSpot(SpotID spotID, bool immediately)
        {
            var spots = SpotManager.Instance;
            if (spots == null) return;
            var area = System.Enum.GetValues<InputedCameraManager.Area>().Cast<InputedCameraManager.Area?>()
                .FirstOrDefault(a => spotID.ToString().StartsWith(a.ToString()!));
            var place = spotID == SpotID.ObmeliaShrine_Entrance ? ShrineEntrance : area.HasValue ? InputedCameraManager.Place(area.Value) : (spotID, 0);
            if (!spots._spots.ContainsKey(place.Item1)) return; // the other game's streets and gardens are no spot of this game
            spots.ChangeSpot(place.Item1);
            spots.CurrentSector = place.Item2;
            spots.ShowCurrentSpot();
            spots._onSectorChangeEnd.OnNext(place.Item2);
        }

        public bool GetStory(StoryID storyID) => data.stories.Add(storyID);
    }
}
