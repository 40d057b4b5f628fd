/*
 * Wraps each parameterless action as a StartSector handler on the sector process manager and
 * remembers it by key, so the same handler can be removed again.
 */
using System;
using System.Collections.Generic;
using Obmelia.PlayScene;

namespace Obmelia.ProcessManager
{
    // Actions run, by key, each time the player arrives in a sector
    public class ProcessEvents
    {
        readonly Dictionary<string, Action<int>> _handlers = new();

        public void Subscribe(string key, Action action)
        {
            // Clearing the key first makes a second Subscribe replace its action instead of firing
            // both.
            Unsubscribe(key);
            Action<int> handler = _ => action();
            _handlers[key] = handler;
            global::Obmelia.PlayScene.GameSystem.Instance.SectorProcessManager.StartSector += handler;
        }

        public void Unsubscribe(string key)
        {
            if (_handlers.Remove(key, out var handler)) global::Obmelia.PlayScene.GameSystem.Instance.SectorProcessManager.StartSector -= handler;
        }
    }
}
