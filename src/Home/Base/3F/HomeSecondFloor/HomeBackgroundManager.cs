/*
 * A lazily created message hub that stores untyped delegates by message name and runs them in
 * Broadcast. Adding a listener first hooks the current TimeManager and MiniGameManager, which
 * turns their time changes and mini-game ends into Time_Update and MiniGame_On_End broadcasts. A
 * broadcast sent before any listener was added hooks nothing.
 */
using System;
using System.Collections.Generic;
using Obmelia.PlayScene;

namespace Obmelia.Utilities
{
    // The home's background messages: the time changed (TimeManager), a mini-game ended (MiniGameManager).
    public class HomeBackgroundManager
    {
        static HomeBackgroundManager _instance;

        public TimeManager _timeManager;
        public MiniGameManager _miniGameManager;
        public readonly Dictionary<string, List<Delegate>> _listeners = new();

        public static HomeBackgroundManager Instance => _instance ??= new HomeBackgroundManager();

        public TimeID CurrentTime => TimeManager.CurrentTimeID;

        // Follows the managers of the current play scene.
        void Hook()
        {
            // Rehooks only when the scene's manager differs from the one already followed, so
            // repeated registrations don't subscribe twice to the same manager.
            if (TimeManager.Instance != null && _timeManager != TimeManager.Instance)
            {
                _timeManager = TimeManager.Instance;
                _timeManager._onTimeChanged?.Subscribe(new Observer<TimeID> { _name = nameof(HomeBackgroundManager), _action = _ => Broadcast(MessageString.Time_Update) });
            }
            if (MiniGameManager.Instance != null && _miniGameManager != MiniGameManager.Instance)
            {
                _miniGameManager = MiniGameManager.Instance;
                _miniGameManager.OnMiniGameEnd += id => Broadcast(MessageString.MiniGame_On_End, id);
            }
        }

        public void AddListener(string message, Action action) => Add(message, action);

        /// <summary>
        /// Typed listeners are called through DynamicInvoke with the broadcast argument, so T must
        /// accept that argument's type; MiniGame_On_End passes the ended game's ID.
        /// </summary>
        public void AddListener<T>(string message, Action<T> action) => Add(message, action);

        public void RemoveListener<T>(string message, Action<T> action)
        {
            if (_listeners.TryGetValue(message, out var list)) list.Remove(action);
        }

        void Add(string message, Delegate action)
        {
            Hook();
            if (!_listeners.TryGetValue(message, out var list)) _listeners[message] = list = new();
            list.Add(action);
        }

        public void Broadcast(string message, object arg = null)
        {
            if (!_listeners.TryGetValue(message, out var list)) return;
            // Drops listeners whose target is a destroyed Unity object, so handlers of deleted
            // components are never called.
            list.RemoveAll(d => d.Target is UnityEngine.Object o && o == null);
            // Iterating a copy lets a listener add or remove listeners during the broadcast.
            foreach (var listener in list.ToArray())
            {
                // Parameterless actions ignore the argument; every other delegate receives it, or
                // null when none was given.
                if (listener is Action action) action();
                else listener.DynamicInvoke(arg);
            }
        }
    }
}
