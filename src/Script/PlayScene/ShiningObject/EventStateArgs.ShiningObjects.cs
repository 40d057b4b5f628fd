namespace Obmelia.PlayScene.UI
{
    public partial class EventStateArgs
    {
        // Set when the sparkles are placed (EventState.SetShiningObjectRandomPosition)
        public ShiningArea ShiningObjectData;
    }
}
