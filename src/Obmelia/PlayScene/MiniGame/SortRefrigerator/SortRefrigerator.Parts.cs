using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.SortRefrigerator
{
    // Click a thing to pick it up, click another of its kind to put it there; a wrong kind swaps back
    public partial class SortRefrigerator
    {
        // Where each thing stood when the board was first set (a new play puts them back)
        public readonly Dictionary<int, Vector2> _startPositions = new();

        /// <summary>
        /// The first click picks a thing up and the next picks the target. Clicks are ignored while
        /// not interactable, during the setting animation, or on a thing not yet settable.
        /// </summary>
        public void QueryThing(PointerEventData eventData, RefrigeratorThing refrigeratorThing)
        {
            if (!Interactable || Animation.Setting || !refrigeratorThing._isSettable) return;

            if (_draggingThing == null) StartDrag(refrigeratorThing);
            else SetDestinationThing(refrigeratorThing);
        }

        // Sorted when no two things of one kind are still apart
        public void CheckClear()
        {
            if (_needToSortThings.Values.GroupBy(thing => thing.Type).All(kind => kind.Count() < 2)) ClearMiniGame();
        }

        public override void ResetForPlay()
        {
            // Sorted things return to the unsorted set so the loop below resets all of them.
            foreach (var thing in _sortedThings.Values) _needToSortThings[thing.ID] = thing;
            _sortedThings.Clear();
            foreach (var thing in _needToSortThings.Values)
            {
                // The first call records the current position. Later calls put each thing back
                // there.
                if (!_startPositions.TryAdd(thing.ID, thing.RectTransform.anchoredPosition)) thing.RectTransform.anchoredPosition = _startPositions[thing.ID];
                // Every thing is left unsettable until it is set up again.
                thing._isSettable = false;
                thing.SetActiveDragPoint(false);
            }
            _draggingThing = _destinationThing = null;
            // QueryThing ignores clicks until EndMiniGameProcess clears this.
            Animation.Setting = true;
        }
    }
}
