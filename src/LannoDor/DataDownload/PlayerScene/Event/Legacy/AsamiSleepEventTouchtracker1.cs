namespace Obmelia.PlayScene.Event
{
    // The touch phase of the second sleeping pattern
    public sealed class AsamiSleepEventTouchtracker1 : SleepTouchTracker<AsamiSleepEventTouchtracker1> { }
}
