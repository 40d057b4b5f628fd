using System;

namespace Obmelia.PlayScene
{
    // A game event of a given kind with the action to run when it fires.
    public class EventTrigger
    {
        public enum TriggerType { OnStart, OnCleanComplete, OnInventoryUpdate }

        public readonly TriggerType Type;
        public readonly Action<EventTrigger> EventAction;

        public EventTrigger(TriggerType type, Action<EventTrigger> eventAction = null)
        {
            Type = type;
            EventAction = eventAction;
        }

        public void Invoke() => EventAction?.Invoke(this);
    }
}
