namespace Obmelia.PlayScene.Home.AsamiRoom
{
    // Where an object's talk bubble stands: not yet done, or its routine cleaned.
    public enum ConversationState
    {
        None, Cleaned,
    }
}
