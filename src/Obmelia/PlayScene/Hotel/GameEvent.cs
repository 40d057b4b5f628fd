namespace Obmelia.PlayScene.Hotel
{
    // The hotel's broadcast events (sent through Messenger)
    public enum GameEvent
    {
        ResetInteract,
    }
}
