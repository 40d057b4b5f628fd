namespace Obmelia.PlayScene
{
    // Read-only view of the running game's state (time, mini-game, dialogue texts).
    public class GameData
    {
        public static GameData Instance { get; } = new();

        // the play scene's clock, or the saved time before the play scene runs
        public TimeID TimeID => TimeManager.Instance != null ? TimeManager.Instance.CurrentTime : DataRepositoryManager.Instance.GetTimeData().Time;

        public TimeID CurrentTimeType => TimeID;

        public MiniGameID CurrentMiniGameID => MiniGameManager.Instance != null ? MiniGameManager.Instance._playingMiniGame : MiniGameID.None;

        public bool IsDoMiniGame => CurrentMiniGameID != MiniGameID.None;

        public static string GetDialogue(DialogueID dialogueID) => LocalizeManager.LocalizeText($"DIALOGUE_{dialogueID}");
    }
}
