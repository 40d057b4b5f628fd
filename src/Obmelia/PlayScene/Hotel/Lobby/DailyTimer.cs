/*
 * Static registry of daily-refresh observers. AddObserver adds each observer once and, while not
 * yet subscribed and the TimeManager and its day event exist, subscribes Notify, retrying on a
 * later call if Subscribe returns false. Notify drops destroyed Unity objects, then refreshes over
 * a copy of the list.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene.Hotel.Lobby
{
    // Refreshes the registered hotel objects each time a new day starts.
    public static class DailyTimer
    {
        public static readonly List<IDailyRefresh> _observers = new();
        public static bool _isSubscribed;

        public static void AddObserver(IDailyRefresh observer)
        {
            if (!_observers.Contains(observer)) _observers.Add(observer);
            if (_isSubscribed || TimeManager.Instance?.OnDayChanged == null) return;
            _isSubscribed = TimeManager.Instance.OnDayChanged.Subscribe(new Observer<int> { _name = nameof(DailyTimer), _action = _ => Notify() });
        }

        public static void Notify()
        {
            _observers.RemoveAll(observer => observer is UnityEngine.Object obj && obj == null);
            foreach (var observer in _observers.ToArray()) observer.RefreshDaily();
        }
    }
}
