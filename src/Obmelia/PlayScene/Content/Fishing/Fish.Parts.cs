using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Content.Fishing
{
    // A fish as the fishing content uses it: its table data, where it bites, and its state on the hook
    public abstract partial class Fish
    {
        /// <summary>
        /// Catch points the fish can be placed at. They are public so they can be set in the
        /// inspector.
        /// </summary>
        [SerializeField] public List<FishCatchPoint> _randomPoints = new();

        public bool IsAvailable { get; set; }
        public bool IsRandom { get; set; }
        public FishRank _rank => FishData.Rank;
        public FishType _fishType => FishData.Type;
        public string _fishSort => ID.ToString();
        public FishingResult _result { get; set; }

        public FishData Data() => FishData;

        /// <summary>
        /// This is null while the fish has no fishing, so callers that go on to use the bait need
        /// one set first.
        /// </summary>
        public FishingBait fishingRod => _fishing != null ? _fishing._bait : null;

        // the body is picked when the fish is set up: the known body once caught, else the unknown one
        public void RefreshState()
        {
            // This runs on every State change. Unknown always swaps in a body again. Normal does
            // so only while no body is set, so a body picked earlier stays. Other states leave the
            // body as it is.
            if (State == FishState.Unknown || (State == FishState.Normal && _currentFishBody == null))
            {
                SetFishBody();
                Show();
            }
        }

        // direction (degrees) from the fish to its destination
        public int DestinationDirection() => (int)FishingBait.GetAngle(transform.localPosition, _destination);

        // the bait this fish is heading for, or null once the fishing targets another fish
        public FishingBait TargetBait() => _fishing != null && ReferenceEquals(_fishing.Target, this) ? _fishing._bait : null;

        // the water the fish swims in
        public Collider2D SwimArea() => _fishing._baitArea.GetComponent<Collider2D>();

        // the hooked fish is pulled up out of the water
        public Sequence StartHoodAnimation()
        {
            var sequence = DOTween.Sequence();
            // The fish rises 30 units over 0.5 s. State becomes Caught only after the rise, and
            // from then on Update does nothing.
            sequence.Append(transform.DOLocalMoveY(transform.localPosition.y + 30f, 0.5f));
            sequence.AppendCallback(() => State = FishState.Caught);
            return sequence;
        }
    }
}
