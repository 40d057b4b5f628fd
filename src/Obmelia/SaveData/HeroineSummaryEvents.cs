using Obmelia.Settings;

namespace Obmelia.SaveData
{
    // The calendar the seasonal heroine bubbles follow (the player's clock)
    public class DateTime
    {
        /// <summary>
        /// One shared instance.
        /// </summary>
        public static DateTime Instance { get; } = new();
        /// <summary>
        /// Local time, read fresh on every access.
        /// </summary>
        public System.DateTime NowDateTime => System.DateTime.Now;
    }
}

namespace Obmelia.Phases.GameContents.Stories
{
    // Events raised through EventDispatcher that the heroine summaries listen to
    public class FPSUpdateEvent { }
    public class WaitCatchedEvent { }
    /// <summary>
    /// Raised with the bell state of fishing mode.
    /// </summary>
    public class FishingModeEvent { public bool IsBellActive; }
    public class StoryStartEvent { public CharacterID CharacterID; }
    public class StoryEndEvent { public CharacterID CharacterID; }
    public class TutorialEndEvent { public CharacterID CharacterID; }
    public class StoryFlagChangedEvent { }
    public class SceneEndEvent { }

    public static class TutorialBoard
    {
        // a tutorial is pending while a tutorial guide is queued
        public static bool WillExistTutorial() => Tutorials.TutorialQueue.Count > 0;
    }
}

namespace Obmelia.Phases.GameContents.Tutorials
{
    public static class TutorialQueue
    {
        /// <summary>
        /// Queued tutorial guides; a tutorial is pending while this holds any.
        /// </summary>
        public static readonly System.Collections.Generic.Queue<string> Pending = new();
        public static int Count => Pending.Count;
    }
}
