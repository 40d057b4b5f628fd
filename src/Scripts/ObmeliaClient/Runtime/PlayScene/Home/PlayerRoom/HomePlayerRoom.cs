/*
 * Manages the player room of the home and its spot objects. Init initializes the spots, and
 * SubscribeObserver wires their subscriptions. Set-point IDs map to character positions. Enter
 * sets furniture sorting layers, runs the base entry, refreshes, and shows every spot. The room
 * also builds DOTween sequences that slide the home's special character one unit sideways and
 * back, flipping its facing partway through the move.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.Home.Kitchen;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;

namespace Obmelia.PlayScene.Home.PlayerRoom
{
    public class HomePlayerRoom : HomeRoom, ISubscriber, ITimelyRefresh
    {
        [SerializeField]
        public SerializedDictionary<SetPointID, Transform> _setPoints;

        [Space, SerializeField]
        public List<SortingGroup> _sortableObjects;

        [SerializeField]
        public List<SpotObject> _spotObjects;

        [SerializeField]
        public List<SpriteRenderer> _fadeRenderers;

        [Space, SerializeField]
        public MovePoint _secondFloorHallwayMovePoint;

        public Sequence _sequence;

        public readonly List<ITimelyRefresh> TimelyRefreshes = new List<ITimelyRefresh>();

        public override string Name => RoomID.PlayerRoom.ToString();

        /// <summary>
        /// Converts the enum-keyed set points to int keys, building a new dictionary on every
        /// access.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value);

        public override void Init(Home home, RoomID roomID)
        {
            base.Init(home, roomID);

            // Only spots that implement IInitializable are initialized, such as PlayerBed and
            // Puzzle.
            foreach (var spot in _spotObjects)
                if (spot is IInitializable initializable)
                    initializable.Init();
        }

        public void SubscribeObserver()
        {
            foreach (var spot in _spotObjects)
                if (spot is ISubscriber subscriber)
                    subscriber.SubscribeObserver();
        }

        public override Transform GetCharacterSetPoint(int setPointID)
        {
            // Casts the int back to SetPointID and returns null for an unknown ID instead of
            // throwing.
            if (_setPoints.TryGetValue((SetPointID)setPointID, out var pos))
                return pos;

            return null;
        }

        public override async UniTask<bool> Enter()
        {
            // Sorting layers are set before base.Enter, so they stay applied even when entry fails
            // and returns false.
            foreach (var sortableObject in _sortableObjects)
                sortableObject.sortingLayerName = "HomeFurniture";

            if (!await base.Enter()) return false;

            // The refresh and the spot Show calls run only after a successful base entry, and the
            // refresh comes first.
            RefreshTimely();
            foreach (var spot in _spotObjects)
                spot.Show();

            return true;
        }

        public override async UniTask<bool> Exit()
        {
            await UniTask.SwitchToMainThread();
            
            return true;
        }

        public void RefreshTimely()
        {
            foreach (var refresher in TimelyRefreshes)
                refresher.RefreshTimely();
        }

        // The character that walks in the home, turned to where it walks
        public GameObject Character => _home.SpecialCharacter;

        /// <summary>
        /// A negative x direction mirrors the character with scale x = -1. A zero or positive
        /// direction sets it to 1.
        /// </summary>
        public void PlayCharacterMoveAnimation(Vector2 direction) =>
            Character.transform.localScale = new Vector3(direction.x < 0 ? -1 : 1, 1, 1);

        public Sequence BuildMoveSecondFloorEnter()
        {
            var seq = DOTween.Sequence();

            // Moves one unit right when the character is left of x = 1.4, otherwise one unit left.
            // For example, from x = 0.9 it tweens to 1.9, and from x = 2.0 to 1.0.
            var moveDirection = Character.transform.localPosition.x < 1.4f ? 1 : -1;

            // The refresh fires a quarter of the way into the tween, and the facing flips at the
            // halfway point.
            seq.Append(Character.transform.DOLocalMoveX(Character.transform.localPosition.x + moveDirection, AppTime.TweenTime))
                .InsertCallback(AppTime.TweenTime / 4f, () => RefreshTimely())
                .InsertCallback(AppTime.TweenTime / 2f, () => PlayCharacterMoveAnimation(new Vector2(moveDirection, 0)));

            return seq;
        }

        public Sequence BuildMoveSecondFloorExit(Vector3 originalPosition)
        {
            var seq = DOTween.Sequence();

            // Returns the character to the given local position over the same tween time.
            seq.Append(Character.transform.DOLocalMove(originalPosition, AppTime.TweenTime));
            
            return seq;
        }
    }
}
