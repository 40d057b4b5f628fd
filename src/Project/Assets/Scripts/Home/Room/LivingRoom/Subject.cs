using System;
using System.Collections.Generic;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    // A named message channel of the home rooms; subscribers owned by destroyed objects are dropped.
    public class Subject<T> where T : new()
    {
        static readonly Dictionary<string, Subject<T>> Subjects = new();

        public readonly List<(object Owner, Action<T> Action)> _subscribers = new();

        public static Subject<T> GetSubject(string name)
        {
            if (Subjects.TryGetValue(name, out var subject)) return subject;
            Subjects[name] = subject = new Subject<T>();
            SubjectChannels.Add(name, subject.Receive);
            return subject;
        }

        public void Subscribe(object owner, Action<T> action) => _subscribers.Add((owner, action));

        public void Subscribe(object owner, Action action) => Subscribe(owner, _ => action());

        public void Publish(T value)
        {
            _subscribers.RemoveAll(s => s.Owner is UnityEngine.Object o && o == null);
            foreach (var (_, action) in _subscribers.ToArray()) action(value);
        }

        // A message sent on the channel's name: a T as is; a mini-game id fills a mini-game parameter
        public void Receive(object message)
        {
            if (message is T value) Publish(value);
            else if (message is MiniGameID miniGameID && new T() is IMiniGameMessage parameter)
            {
                parameter.miniGameID = miniGameID;
                Publish((T)parameter);
            }
        }
    }
}
