namespace Obmelia.PlayScene.Mission
{
    // How many of a scene's chores are done
    public class ClearProgress
    {
        public readonly int Cleared;
        public readonly int Total;

        public ClearProgress(int cleared, int total)
        {
            Cleared = cleared;
            Total = total;
        }
    }
}
