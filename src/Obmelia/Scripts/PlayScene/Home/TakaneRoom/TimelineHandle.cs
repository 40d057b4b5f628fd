namespace Obmelia.PlayScene.Home
{
    // A timeline opened for a change, taken as the timeline of its kind.
    public readonly struct TimelineHandle
    {
        public readonly Timeline Timeline;

        public TimelineHandle(Timeline timeline) => Timeline = timeline;

        public static implicit operator PastTimeline(TimelineHandle handle) => (PastTimeline)handle.Timeline;
        public static implicit operator PresentTimeline(TimelineHandle handle) => (PresentTimeline)handle.Timeline;
        public static implicit operator FutureTimeline(TimelineHandle handle) => (FutureTimeline)handle.Timeline;
    }
}
