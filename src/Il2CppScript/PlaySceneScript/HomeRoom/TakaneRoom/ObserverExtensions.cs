using System;
using UnityEngine;

namespace Obmelia.PlayScene.Home
{
    // Room objects listen to the play's messages (EventManager's bus) for as long as they live.
    public static class ObserverExtensions
    {
        public static void AddObserver(this Component owner, Action action, EventKey key) => EventManager.Subscribe(key, action, owner);

        public static void AddObserver(this Component owner, Action<MiniGameID> action, EventKey key) => EventManager.Subscribe(key, action, owner);

        // Called for the missions from `since` on.
        public static void AddObserver(this Component owner, Action<MissionID> action, EventKey key, MissionID since) =>
            EventManager.Subscribe(key, new Action<MissionID>(id => { if (id >= since) action(id); }), owner);
    }
}
