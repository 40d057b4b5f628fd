/*
 * Static registry of time-of-day refresh observers, run each time the TimeManager's time changes.
 * AddObserver adds each observer once and subscribes Notify only while unsubscribed and the event
 * exists, retrying later if Subscribe returns false. Notify removes destroyed Unity objects, then
 * calls RefreshTimely over a copy of the list.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene.Hotel.Lobby
{
    // Refreshes the registered hotel objects each time the time of day changes.
    public static class TimelyTimer
    {
        public static readonly List<ITimelyRefresh> _observers = new();
        public static bool _isSubscribed;

        public static void AddObserver(ITimelyRefresh observer)
        {
            if (!_observers.Contains(observer)) _observers.Add(observer);
            if (_isSubscribed || TimeManager.Instance?.OnTimeChanged == null) return;
            _isSubscribed = TimeManager.Instance.OnTimeChanged.Subscribe(new Observer<TimeID> { _name = nameof(TimelyTimer), _action = _ => Notify() });
        }

        public static void Notify()
        {
            _observers.RemoveAll(observer => observer is UnityEngine.Object obj && obj == null);
            foreach (var observer in _observers.ToArray()) observer.RefreshTimely();
        }
    }
}
