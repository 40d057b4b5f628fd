namespace Obmelia.PlayScene
{
    // Where the player is in the main story, and whether a story event has been started (read from the event data).
    public class StoryManager : Singleton<StoryManager>
    {
        public static int Chapter { get; set; } = 1;
        public static int StoryProgress { get; set; }

        // True while a save slot is being applied; story events must not start then.
        public bool IsSaveLoad { get; set; }

        // Flags the story events leave (e.g. the first introduction was seen)
        public FlagStore Store { get; } = new();

        public bool CheckEventIDStarted(uint eventID)
        {
            var data = DataRepositoryManager.Instance.GetEventData((EventID)eventID);
            return data != null && data.State != EventState.None;
        }
    }
}
