/*
 * Routes untyped messages by channel name to every receiver added under it, so Subject<T>
 * instances of different T can share one name; the static constructor hooks mini-game clears in
 * the first time the class is used.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    // The subjects by channel name, whatever their message type; mini-game clears go out as MiniGameLevelUpObserver.MessageName.
    public static class SubjectChannels
    {
        static readonly Dictionary<string, List<Action<object>>> Channels = new();

        static SubjectChannels() =>
            MiniGameManager.Publisher.OnMiniGameClearedEvent.Subscribe(id => Publish(MiniGameLevelUpObserver.MessageName, id));

        public static void Add(string name, Action<object> receive)
        {
            if (!Channels.TryGetValue(name, out var list)) Channels[name] = list = new();
            list.Add(receive);
        }

        public static void Publish(string name, object message)
        {
            // An unknown name is ignored, and publishing over a copy lets a receiver add receivers
            // while the message is going out.
            if (Channels.TryGetValue(name, out var list))
                foreach (var receive in list.ToArray()) receive(message);
        }
    }
}
