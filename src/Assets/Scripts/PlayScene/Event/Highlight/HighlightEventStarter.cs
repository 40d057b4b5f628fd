using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // Starts the events the player is led to by highlights: each time slot and spot entry, a waiting event whose condition holds
    // activates (it puts up its highlights; the player clicks the event spot to play it); an activated one whose
    // moment has passed deactivates. An event ends when its scene's wait-complete button has been clicked.
    public class HighlightEventStarter : MonoBehaviour, IInitializable, ISubscriber, IPlayDataApply, ITimelyProcess, IDailyProcess
    {
        public static readonly EventID[] HighlightEvents = { EventID.FirstMeetYoshiko, EventID.YoshikoGiveRing, EventID.StoryTakaneYoga };

        static EventManager Events => EventManager.Instance;

        public void Init()
        {
            GameCache.Reset();
            Message.Reset();
            HighlightController.Maps.Clear();
            HighlightController.Spots.Clear();
            HighlightController.EventSectors.Clear();
            HighlightController.RemoveHighlight_EventSpot();
        }

        // entering a spot may bring an event's place (Takane's yoga waits at the shrine in the morning)
        public void SubscribeObserver() =>
            SpotManager.Instance?.OnSpotEnter.Subscribe(new Observer<SpotID> { _name = nameof(HighlightEventStarter), _action = id => { if (this == null) return; GameCache.Instance.Enter(id); Refresh(); } });

        public void ApplyPlayData() => Refresh();

        static MonoBehaviourEventBase Event(EventID id) =>
            Events != null && Events._concreteEvents != null && Events._concreteEvents.TryGetValue(id, out var ev) ? ev as MonoBehaviourEventBase : null;

        public void TimelyProcess()
        {
            Refresh();
            TimelyDispatcher.Dispatch();
        }

        // a new day may bring an event's day (meeting Yoshiko on day 21), wherever the player wakes
        public void DailyProcess() => Refresh();

        public void Refresh()
        {
            foreach (var id in HighlightEvents)
            {
                var ev = Event(id);
                if (ev == null || ev.State == EventState.Complete) continue;
                if (Events.IsActivated(id))
                {
                    if (ev.CanSet) continue;
                    ev.Deactivate();
                    Events.RemoveActivated(id);
                }
                // an event that refuses its activation (not its time or place) waits for the next slot
                else if (ev.CanSet && !ev.Activate()) Events.RemoveActivated(id);
            }
        }

        public void Update()
        {
            foreach (var id in HighlightEvents)
            {
                var ev = Event(id);
                if (ev == null || !ev.isComplete || !Events.IsActivated(id)) continue;
                Events.RemoveActivated(id);
                Events.CompleteEvent(id).Forget();
            }
        }
    }
}
