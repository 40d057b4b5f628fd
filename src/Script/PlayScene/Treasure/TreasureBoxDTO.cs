namespace Obmelia.PlayScene
{
    // A treasure box as the scene shows it
    public class TreasureBoxDTO
    {
        public enum State { Closed, Opened }
    }
}
