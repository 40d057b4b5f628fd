namespace Obmelia.PlayScene
{
    // Play data of the hotel, the bottom bar and the contents.
    public partial class PlayDataManager
    {
        public static PlayDataManager Instance { get; } = new();
        public static PlayDataManager I => Instance;
        public static PlayData PlayData => PlayData.I;

        public readonly SystemSaveData MainSystemSaveData = new();
        public readonly WorldData World = new();
        public int CurrentContentID;

        public class SystemSaveData
        {
            // the bottom bar shows its fish-book button from the start: nothing in the game turns it on later
            public bool IsActiveFishIllustrationButton = true;
        }

        public class WorldData
        {
            public SectorID Sector = SectorID.None;
            public bool SkipNextFade;
            public bool IsNextSectorMove;
        }
    }
}
