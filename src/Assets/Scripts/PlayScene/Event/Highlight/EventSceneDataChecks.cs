using System.Linq;

namespace Obmelia.PlayScene.Event
{
    // What an event scene asks of the story: the heroine has entered it, the events before it are done
    public static class EventSceneDataChecks
    {
        // A heroine's stories begin at this favour
        public const int EntryFavor = 30;

        public static bool IsComplete(this MonoBehaviourEventBase.EventSceneData data, EventID eventID) =>
            eventID != EventID.None && EventManager.LoadState(eventID) == EventState.Complete;

        public static bool IsEntry(this MonoBehaviourEventBase.EventSceneData data, CharacterID heroineID) =>
            GameSystem.Favors.Get(heroineID) >= EntryFavor;

        // The event before it, or any of the other events, is done
        public static bool AnyCondition(this MonoBehaviourEventBase.EventSceneData data, EventID prevEvent, EventID[] completeEvents) =>
            data.IsComplete(prevEvent) || (completeEvents ?? new EventID[0]).Any(data.IsComplete);
    }
}
