/*
 * A singleton bound to one TimeManager that keeps ITimelyRefresh objects in groups and refreshes
 * one group on demand. Every time change of its TimeManager refreshes the Hour group.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene.Home.TakaneRoom
{
    // The play's clock (TimeManager) as the room sees it: refreshers registered by group run when the time changes.
    public class GameClock
    {
        static GameClock _instance;

        public TimeManager _timeManager;
        public readonly Dictionary<RefreshGroupType, List<ITimelyRefresh>> _groups = new();

        /// <summary>
        /// A new clock is built whenever TimeManager.Instance changes, including to null, and
        /// refreshers registered on the old clock are not carried over.
        /// </summary>
        public static GameClock Instance =>
            _instance != null && _instance._timeManager == TimeManager.Instance ? _instance : _instance = new GameClock(TimeManager.Instance);

        GameClock(TimeManager timeManager)
        {
            _timeManager = timeManager;
            timeManager?._onTimeChanged?.Subscribe(new Observer<TimeID> { _name = nameof(GameClock), _action = _ => Refresh(RefreshGroupType.Hour) });
        }

        public void RegisterRefreshGroup(RefreshGroupType group, ITimelyRefresh refresh)
        {
            if (!_groups.TryGetValue(group, out var list)) _groups[group] = list = new();
            // A refresher registered twice in the same group is kept only once.
            if (!list.Contains(refresh)) list.Add(refresh);
        }

        public void Refresh(RefreshGroupType group)
        {
            if (!_groups.TryGetValue(group, out var list)) return;
            // Destroyed Unity objects are pruned before refreshing, and iterating a copy lets
            // refreshers register others.
            list.RemoveAll(r => r is UnityEngine.Object o && o == null);
            foreach (var refresh in list.ToArray()) refresh.RefreshTimely();
        }
    }
}
