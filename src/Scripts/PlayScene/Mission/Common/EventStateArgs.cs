namespace Obmelia.PlayScene.UI
{
    // What a mission may override when the event system reaches a state (EventUtil.OverEventArgs)
    public partial class EventStateArgs
    {
        public PlayingEvent PlayingEvent;
        public EventContext Context;
    }
}
