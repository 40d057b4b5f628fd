using System.Collections.Generic;
using System.Linq;

namespace Obmelia.PlayScene.Event
{
    // Hands each new time slot to the registered objects; an event's process runs only while the event waits (activated)
    public static class TimelyDispatcher
    {
        static readonly List<ITimelyProcess> Objects = new();

        public static void RegisterObject(ITimelyProcess obj)
        {
            if (!Objects.Contains(obj)) Objects.Add(obj);
        }

        public static void Dispatch()
        {
            Objects.RemoveAll(o => o is UnityEngine.Object unityObject && unityObject == null);
            foreach (var obj in Objects.ToList())
            {
                if (obj is MonoBehaviourEventBase ev && (EventManager.Instance == null || !EventManager.Instance.IsActivated(ev.EventID))) continue;
                obj.TimelyProcess();
            }
        }
    }
}
