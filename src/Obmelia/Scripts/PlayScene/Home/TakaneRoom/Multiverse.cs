using System.Collections.Generic;
using System.Linq;

namespace Obmelia.PlayScene.Home
{
    // The home's three timelines; the player is in one of them (the present at first). The home's mission has
    // reached its fifth stage, so each timeline starts there.
    public class Multiverse
    {
        public readonly List<Timeline> _timelines = new();

        public Multiverse()
        {
            var past = new PastTimeline();
            past._stages.Add(new PastStage5Status());
            var present = new PresentTimeline();
            present._stages.Add(new PresentStage5Status());
            var future = new FutureTimeline();
            future._stages.Add(new FutureStage5Status());
            _timelines.AddRange(new Timeline[] { past, present, future });
            CurrentTimeline = present;
        }

        public Timeline CurrentTimeline { get; set; }

        public TimeID CurrentTime => CurrentTimeline.TimeID;

        public bool TryGetTimeline<T>(out T timeline) where T : Timeline
        {
            timeline = _timelines.OfType<T>().FirstOrDefault();
            return timeline != null;
        }

        public bool TryGetTimeline(TimeID timeID, out Timeline timeline)
        {
            timeline = _timelines.FirstOrDefault(t => t.TimeID == timeID);
            return timeline != null;
        }

        // Opens the timeline for a change (the player stays where he is).
        public TimelineHandle ChangeTimeline(TimeID timeID)
        {
            TryGetTimeline(timeID, out var timeline);
            timeline._changeCount++;
            return new TimelineHandle(timeline);
        }
    }
}
