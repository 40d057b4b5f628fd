using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using UnityEngine;

namespace Obmelia.Host
{
    // Asami's clam chowder request scene joined to the event driver (EventManager finds it under its Events object;
    // her other direction events, ~8 s each, wait for the mission tests to read through them), and Asami's sleep
    // event (Scenes.EventsSleep.cs).
    public static partial class Scenes
    {
        static partial void BuildEvents(PlayParts parts)
        {
            var events = parts.Root.GetComponentInChildren<EventManager>(true);
            if (events == null) return;
            MissionEvent<AsamiClamChowderStart>(events.EventParent, EventID.Mission_Asami_Clam_Chowder_Start);
            BuildSleepEvent(parts);
        }

        static partial void BuildSleepEvent(PlayParts parts);

        static T MissionEvent<T>(Transform parent, EventID id) where T : MonoBehaviourEventBase
        {
            var ev = Add<T>(parent, id.ToString());
            ev.EventID = id;
            return ev;
        }
    }
}
