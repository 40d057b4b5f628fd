namespace Obmelia.PlayScene.Event
{
    // The touch phase of the first sleeping pattern
    public sealed class AsamiSleepEventTouchtracker : SleepTouchTracker<AsamiSleepEventTouchtracker> { }
}
