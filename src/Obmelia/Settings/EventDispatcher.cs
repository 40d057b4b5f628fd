using System;
using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.Settings
{
    // Typed event bus of the UI: handlers are tied to a GameObject and dropped once it is destroyed.
    public static class EventDispatcher
    {
        public static readonly Dictionary<Type, List<(GameObject owner, Delegate handler)>> _handlers = new();

        /// <summary>
        /// Adding the same handler twice means it is called twice; duplicates are not checked.
        /// </summary>
        public static void OnEvent<T>(GameObject owner, Action<T> handler)
        {
            if (!_handlers.TryGetValue(typeof(T), out var list)) _handlers[typeof(T)] = list = new();
            list.Add((owner, handler));
        }

        public static void Raise<T>(T evt)
        {
            if (!_handlers.TryGetValue(typeof(T), out var list)) return;
            // Unity's == treats destroyed GameObjects as null, so their handlers are pruned here,
            // but only when this event type is raised.
            list.RemoveAll(entry => entry.owner == null);
            // Calls from a copy, so a handler may subscribe during the call; a handler added then
            // first runs on the next Raise.
            foreach (var (_, handler) in list.ToArray()) ((Action<T>)handler)(evt);
        }
    }

    // Raised when a heroine's data (favor, state) changed.
    public class UpdateHeroineEvent
    {
        public CharacterID CharacterID;
    }

    // The story phase being played, if any.
    public static class StoryBoard
    {
        public class StoryPhase
        {
            public CharacterID HeroineID;
            public EventID EventID;
        }

        public static StoryPhase CurrentStoryPhase { get; set; }

        public static bool IsPlaying => CurrentStoryPhase != null;

        // True when an activated story event waits to be played (the playing one counts only if asked).
        public static bool WillExistNewStory(bool includePlaying)
        {
            // With no EventManager instance or no ActivateEvents list there is no new story.
            var events = PlayScene.EventManager.Instance != null ? PlayScene.EventManager.Instance.ActivateEvents : null;
            if (events == null) return false;
            foreach (var eventID in events)
                if (includePlaying || CurrentStoryPhase == null || CurrentStoryPhase.EventID != eventID) return true;
            return false;
        }
    }
}
