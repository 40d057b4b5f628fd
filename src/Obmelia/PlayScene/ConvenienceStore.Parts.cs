using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Moments at which a spot's subscribed objects are told about the player or the spot.
    public enum SpotSubscribeTime
    {
        IsActive, IsClean, IsDirty, OnPlayerMoveSector,
    }

    public enum PlayerStatusSubscribeTime
    {
        AbleToMove, AbleDoSpotObject, DisableDoSpotObject,
    }

    public partial class SpotObject
    {
        // Named player-status notifications (see PlayerStatus.Publish).
        public void Subscribe(string statusName, Action<SpotObject> action) => PlayerStatus.Subscribe(statusName, this, action);
    }

    // The player's status changes (can move, can use spot objects ...) told to the objects that subscribed by name.
    public static class PlayerStatus
    {
        public static readonly Dictionary<string, List<(SpotObject Owner, Action<SpotObject> Action)>> _subscribers = new();

        public static void Subscribe(string statusName, SpotObject owner, Action<SpotObject> action)
        {
            // The first subscription under a name creates that name's list.
            if (!_subscribers.TryGetValue(statusName, out var list)) _subscribers[statusName] = list = new();
            list.Add((owner, action));
        }

        public static void Publish(string statusName)
        {
            // A name nobody subscribed to is a no-op.
            if (!_subscribers.TryGetValue(statusName, out var list)) return;
            // Unity's equality makes destroyed objects compare equal to null, so entries of
            // destroyed owners are dropped before anything is called.
            list.RemoveAll(s => s.Owner == null);
            // Iterates a copy, so an action that subscribes under the same name does not break the
            // enumeration.
            foreach (var (owner, action) in list.ToArray()) action(owner);
        }
    }

    // Runs the registered actions when the application quits.
    public static class UnityEngineLifecycleAgent
    {
        /// <summary>
        /// Each call adds one more handler; registering the same action twice runs it twice on
        /// quit.
        /// </summary>
        public static void SubscribeOnApplicationQuit(Action action) => Application.quitting += action;
    }

    // Sorting layer of a layout (spot layer), front or back.
    public static class Layoutable
    {
        /// <summary>
        /// For example, layout 3 front gives "Layout3Front" and layout 3 back gives "Layout3Back".
        /// </summary>
        public static string CalculateSortingLayerName(int layoutID, bool isFront) => $"Layout{layoutID}{(isFront ? "Front" : "Back")}";
    }
}

namespace Obmelia.PlayScene.ConvenienceStore
{
    public partial class ConvenienceStore
    {
        /// <summary>
        /// Builds a new dictionary on every access.
        /// </summary>
        public override IReadOnlyDictionary<int, Sector> Sectors => _sectors.ToDictionary(pair => (int)pair.Key, pair => (Sector)pair.Value);

        /// <summary>
        /// The factory's state is static and would otherwise outlive the store.
        /// </summary>
        public void HandleApplicationQuit() => SetPointFactory.Clear();
    }

    public abstract partial class ConvenienceStoreSector
    {
        // Layout the sector's objects are sorted in.
        [SerializeField] public int layoutID;

        public virtual UniTask ApplyLocalizeData() => UniTask.CompletedTask;

        public virtual void ApplyPlayData()
        {
            // Includes inactive children.
            foreach (var spotObject in GetComponentsInChildren<SpotObject>(true)) spotObject.RefreshTimely();
        }

        public void InitSpotObjects()
        {
            foreach (var spotObject in GetComponentsInChildren<SpotObject>(true)) spotObject.Init();
        }
    }

    // A place a character can stand at in a sector.
    public class SetPoint
    {
        public readonly Sector Sector;
        public readonly Transform Transform;
        /// <summary>
        /// Set and released by SetPointFactory.RoundRobinSetPoint.
        /// </summary>
        public bool IsUsed;

        public SetPoint(Sector sector, Transform transform)
        {
            Sector = sector;
            Transform = transform;
        }
    }

    public class SectorSubscription
    {
        public readonly Spot Spot;
        public readonly Sector Sector;
        public readonly SpotSubscribeTime Time;

        public SectorSubscription(Spot spot, Sector sector, SpotSubscribeTime time)
        {
            Spot = spot;
            Sector = sector;
            Time = time;
        }
    }

    // Hands out the store's set points in turn and keeps, per sector, who waits to be told when the player moves there.
    public static class SetPointFactory
    {
        public static readonly List<SetPoint> _setPoints = new();
        public static readonly Queue<SetPointID> _order = new();
        public static readonly Dictionary<int, Queue<SectorSubscription>> _subscriptions = new();
        public static int _next;
        public static SetPoint Current;

        public static void SetPoints(SetPoint[] setPoints)
        {
            _setPoints.Clear();
            _setPoints.AddRange(setPoints);
            // The rotation restarts at the first point of the new list.
            _next = 0;
        }

        public static void SortedNextQueue(Queue<SetPointID> order)
        {
            _order.Clear();
            // Replaces the queue's contents, ordered by the IDs' underlying values.
            foreach (var id in order.OrderBy(id => id)) _order.Enqueue(id);
        }

        // Takes the next set point (round robin); with release the previous one is freed.
        public static SetPoint RoundRobinSetPoint(bool release)
        {
            // With no points this returns null and leaves Current and IsUsed untouched.
            if (_setPoints.Count == 0) return null;
            // Without release, the previous point stays marked as used.
            if (release && Current != null) Current.IsUsed = false;
            Current = _setPoints[_next % _setPoints.Count];
            Current.IsUsed = true;
            // For example, with 3 points and _next at 2, point 2 is taken and _next wraps to 0.
            _next = (_next + 1) % _setPoints.Count;
            return Current;
        }

        public static void SubscribeObject(SectorID sectorID, SectorSubscription subscription)
        {
            // Each sector keeps its own FIFO queue, created on its first subscription.
            if (!_subscriptions.TryGetValue((int)sectorID, out var queue)) _subscriptions[(int)sectorID] = queue = new();
            queue.Enqueue(subscription);
        }

        public static bool HasNextQueue(int sectorID) => _subscriptions.TryGetValue(sectorID, out var queue) && queue.Count > 0;

        public static void UnSubscribeObject(int sectorID)
        {
            // Removes only the oldest subscription; an empty or unknown sector is a no-op.
            if (HasNextQueue(sectorID)) _subscriptions[sectorID].Dequeue();
        }

        // The player moved into the sector: its first subscription is served and queued again.
        public static void MoveNext(int sectorID)
        {
            if (!HasNextQueue(sectorID)) return;
            var queue = _subscriptions[sectorID];
            var subscription = queue.Dequeue();
            // Only OnPlayerMoveSector subscriptions show their sector; others are just rotated.
            if (subscription.Time == SpotSubscribeTime.OnPlayerMoveSector && subscription.Sector != null) subscription.Sector.Show();
            // Re-queued, so MoveNext rotates the queue and never empties it.
            queue.Enqueue(subscription);
        }

        public static void Clear()
        {
            _setPoints.Clear();
            _order.Clear();
            _subscriptions.Clear();
            Current = null;
            _next = 0;
        }
    }

    public static class ConvenienceStoreExtensions
    {
        public static void Do<T>(this IEnumerable<T> source, Action<T> action)
        {
            // Runs over a snapshot, so the action may change the source.
            foreach (var item in source.ToList()) action(item);
        }

        // Number of steps between two sectors, the table's rows being the passages (pairs of sectors); -1 when not linked.
        public static int GetDepth(this SectorID[,] table, int from, int to)
        {
            var visited = new HashSet<int> { from };
            var frontier = new List<int> { from };
            for (int depth = 0; frontier.Count > 0; depth++)
            {
                if (frontier.Contains(to)) return depth;
                var next = new List<int>();
                foreach (var sector in frontier)
                    for (int row = 0; row < table.GetLength(0); row++)
                    {
                        int a = (int)table[row, 0], b = (int)table[row, 1];
                        // A passage matches either column, so links work both ways.
                        int other = a == sector ? b : b == sector ? a : -1;
                        if (other >= 0 && visited.Add(other)) next.Add(other);
                    }
                frontier = next;
            }
            return -1;
        }
    }
}
