using System.Collections.Generic;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    // The event scenes' view of the play: day, time, place and name come from the managers; what the scenes
    // decide for themselves (where the heroines wait, the gallery's labels) is kept here
    public class GameCache
    {
        public static GameCache Instance { get; private set; } = new();

        // A new play starts from a fresh cache
        public static void Reset() => Instance = new();

        static TimeManager Clock => TimeManager.Instance;
        static SpotManager Spots => SpotManager.Instance;

        // The day of the play (the first day is 1); FirstMeetYoshiko.cs:19 and YoshikoGiveRing.cs:18 wait for days 21 and 22
        public int TimeCount => Clock != null ? Clock.CurrentDay : DataRepositoryManager.Instance.GetTimeData().Day;

        public TimeID TimeID
        {
            get => TimeManager.CurrentTimeID;
            set { if (Clock != null) Clock.CurrentTime = value; }
        }

        // The spot the player entered last (an entry the town announces, also of spots it doesn't hold)
        public SpotID EnteredSpot = SpotID.None;
        public readonly HashSet<SpotID> EnteredSpots = new();

        public void Enter(SpotID spotID)
        {
            EnteredSpot = spotID;
            EnteredSpots.Add(spotID);
        }

        public SpotID UserSpotID => EnteredSpot != SpotID.None ? EnteredSpot : Spots != null ? Spots.CurrentSpot : SpotID.None;
        public int SectorID => Spots != null ? Spots.CurrentSector : 0;
        public MapID MapID => MapID.Name.RemapNew(UserSpotID);
        public string UserName => DataManager.Account.UserName;

        // Yoshiko was seen from afar: the player has been to the shrine
        public bool Tutorial_YoshikoFar => EnteredSpots.Contains(SpotID.Shrine) || DataRepositoryManager.Instance.GetSpotData(SpotID.Shrine)?.Visited == true;

        // The player goes to the spot (a spot of this town) and its sector
        public void SetUserSpotID(SpotID spotID, int sector)
        {
            if (Spots == null || !Spots._spots.ContainsKey(spotID)) return;
            Spots.Enter(spotID);
            if (sector > 0) Spots.MoveSector(sector).Forget();
        }

        public SpotID HeroineSpotID = SpotID.None;
        public SpotID TakaneSpotID = SpotID.None;
        public readonly Dictionary<CharacterID, CharacterSpotData> CharacterSpotData = new();

        // A story replayed as a whole (gallery); its scenes load one after another
        public bool IsStoryEvent;
        public string GalleryID;
        public TimeID GalleryTimeID;
        public MapID GalleryMapID;
        public List<string> GalleryIDs = new();
        // Gallery events still to see before the ending
        public int RemainCompletable;
    }
}
