using System;
using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene.LightHouse.Outside
{
    // Conditions registered on an object per trigger; triggering runs them and, for each one met, hands the binder's action the object's set point
    public static class CustomEvent
    {
        public static readonly Dictionary<(GameObject, EventTrigger.TriggerType), List<Func<object, bool>>> _handlers = new();

        public static void Register(GameObject owner, EventTrigger.TriggerType type, Func<object, bool> handler)
        {
            if (!_handlers.TryGetValue((owner, type), out var list)) _handlers[(owner, type)] = list = new();
            list.Add(handler);
        }

        // How many registered conditions were met
        public static int Trigger(GameObject owner, EventTrigger.TriggerType type)
        {
            int met = 0;
            if (_handlers.TryGetValue((owner, type), out var list))
                foreach (var handler in list.ToArray())
                    if (handler(null)) met++;
            return met;
        }

        public static int Trigger<T>(GameObject owner, EventTrigger.TriggerType type, Func<T, Action<object>> binder, T argument)
        {
            int met = Trigger(owner, type);
            if (met > 0) binder(argument)(owner.GetComponent<MSceneSetPoint>());
            return met;
        }
    }
}
