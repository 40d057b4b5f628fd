using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.SortHotelRefrigerator
{
    // Drag a drink onto another of its kind; a wrong kind swaps back
    public partial class SortHotelRefrigerator
    {
        // Where each drink stood when the board was first set (a new play puts them back)
        public readonly Dictionary<int, Vector2> _startPositions = new();

        // Sorted when no two drinks of one kind are still apart
        public void CheckClear()
        {
            if (_needToSortThings.Values.GroupBy(thing => thing.Type).All(kind => kind.Count() < 2)) ClearMiniGame();
        }

        public override void ResetForPlay()
        {
            // Sorted drinks go back to the unsorted set so the loop below resets every drink.
            foreach (var thing in _sortedThings.Values) _needToSortThings[thing.ID] = thing;
            _sortedThings.Clear();
            foreach (var thing in _needToSortThings.Values)
            {
                // The first call records the current position. Later calls put each drink back
                // there.
                if (!_startPositions.TryAdd(thing.ID, thing.RectTransform.anchoredPosition)) thing.RectTransform.anchoredPosition = _startPositions[thing.ID];
                thing._image.color = Color.white;
            }
            // No drag or pending target carries over into the new play.
            _draggingThing = _destinationThing = null;
            Refresh();
        }
    }
}
