/*
 * Keeps the bathroom objects to refresh when the DirtyWasher mini-game reports a change.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene.Home.BathRoom
{
    public partial class Washer
    {
        // The bathroom objects refreshed when the washer's mini-game changes its state.
        public static readonly WasherObserver _observer = new();
    }

    public class WasherObserver
    {
        public readonly List<SpotObject> _subscribers = new();
        public bool _hooked;

        public void Subscribe(SpotObject spotObject)
        {
            if (!_subscribers.Contains(spotObject)) _subscribers.Add(spotObject);
            // Only the first subscription hooks the mini-game, so one callback is registered
            // however many objects subscribe.
            if (_hooked) return;
            _hooked = true;
            MiniGameManager._observer.Subscribe(MiniGameID.DirtyWasher, _ => Notify());
        }

        public void Notify()
        {
            // Destroyed objects are dropped first, and the loop runs over a copy so a refresh can
            // change the list.
            _subscribers.RemoveAll(spotObject => spotObject == null);
            foreach (var spotObject in _subscribers.ToArray()) spotObject.RefreshTimely();
        }
    }
}
