namespace Obmelia.PlayScene.Manager
{
    public enum MissionDifficulty { Easy, Normal, Hard }

    public static partial class DifficultyHandler
    {
        // Set by a heroine mission when it starts
        public static MissionDifficulty Difficulty { get; set; } = MissionDifficulty.Easy;
    }
}
