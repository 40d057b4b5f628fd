namespace Obmelia.PlayScene
{
    // Observer keys of mini-game results (the payload is the MiniGameID).
    public enum MiniGameEvent
    {
        Complete,
    }
}
