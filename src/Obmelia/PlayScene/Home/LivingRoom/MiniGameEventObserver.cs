/*
 * Routes mini-game clears to per-event listeners. The single instance, made on the first
 * GetInstance, subscribes OnCleared to the publisher's clear event. It maps each cleared
 * MiniGameID to a MiniGameEventID by appending Cleared, then calls that ID's listeners.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    // Tells the home objects when their mini-game is cleared (MiniGameManager's clear event, by MiniGameEventID).
    public class MiniGameEventObserver
    {
        static MiniGameEventObserver _instance;

        public readonly Dictionary<MiniGameEventID, List<Action<MiniGameID>>> _actions = new();

        public static MiniGameEventObserver GetInstance()
        {
            if (_instance != null) return _instance;
            _instance = new MiniGameEventObserver();
            MiniGameManager.Publisher.OnMiniGameClearedEvent.Subscribe(_instance.OnCleared);
            return _instance;
        }

        public void Subscribe(MiniGameEventID eventID, Action<MiniGameID> action)
        {
            if (!_actions.TryGetValue(eventID, out var list)) _actions[eventID] = list = new();
            list.Add(action);
        }

        public void OnCleared(MiniGameID miniGameID)
        {
            // A mini-game with no matching member, such as Spider giving SpiderCleared, is
            // ignored, as is one with no listeners.
            if (!Enum.TryParse<MiniGameEventID>(miniGameID + "Cleared", out var eventID) || !_actions.TryGetValue(eventID, out var list)) return;
            // objects destroyed with their scene are gone
            list.RemoveAll(action => action.Target is UnityEngine.Object owner && owner == null);
            // Iterates a copy so that a listener may subscribe during the call.
            foreach (var action in list.ToArray()) action(miniGameID);
        }
    }
}
