/*
 * Keeps a handler list for each kitchen game event and calls the matching list on Publish. Observe
 * adds a handler and returns a handle whose Dispose removes it from that list. Each Observe call
 * also hooks the current MiniGameManager's end event, so that a finished mini-game is republished
 * as OnMiniGameEnd, with the manager as sender and the game's ID as the value.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.PlayScene.Home.Kitchen
{
    // The game events the kitchen objects observe (sender, value, extra); a mini-game's end comes from MiniGameManager.
    public class GameEventManager
    {
        public static GameEventManager Instance { get; } = new();

        public readonly Dictionary<GameEventID, List<Action<object, int, object>>> _handlers = new();
        public MiniGameManager _manager;

        public IDisposable Observe(GameEventID eventID, Action<object, int, object> handler)
        {
            var manager = MiniGameManager.Instance;
            // The stored manager keeps repeated Observe calls from adding the same forwarding
            // handler twice.
            if (manager != null && manager != _manager)
            {
                _manager = manager;
                manager.OnMiniGameEnd += id => Publish(GameEventID.OnMiniGameEnd, manager, (int)id);
            }
            if (!_handlers.TryGetValue(eventID, out var list)) _handlers[eventID] = list = new();
            list.Add(handler);
            return new Unsubscribe(() => list.Remove(handler));
        }

        public void Publish(GameEventID eventID, object sender, int value, object extra = null)
        {
            // Iterating a copy lets a handler dispose its own subscription while a publish is
            // running.
            if (_handlers.TryGetValue(eventID, out var list))
                foreach (var handler in list.ToArray()) handler(sender, value, extra);
        }

        sealed class Unsubscribe : IDisposable
        {
            readonly Action _action;
            public Unsubscribe(Action action) => _action = action;
            public void Dispose() => _action();
        }
    }
}
