/*
 * Runs the staff-room sector: setup, observer wiring, timed refresh and the animated slide in and
 * out. Init builds the 2D sort-fade sequence and initialises the spot objects. SubscribeObserver
 * wires the lobby move point and the spot objects, and registers the room for timed refresh. Enter
 * activates the room, places it at Hotel.Position and tweens it back while the fade runs, then
 * shows the spot objects. Exit mirrors this and deactivates the room once the tween ends. Each
 * transition replaces _sequence with its opposite, so the fade direction flips with every Enter or
 * Exit.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using System;
using Cysharp.Threading.Tasks;
using Obmelia.GameSystem.Audio;
using Sirenix.Utilities;
using UnityEngine.Rendering;
using Vector3 = UnityEngine.Vector3;

namespace Obmelia.PlayScene.Hotel.StaffRoom
{
    public class HotelStaffRoom : HotelSector, ISubscriber, IHaveEnterCondition, ITimelyRefresh
    {
        [SerializeField]
        public SerializedDictionary<SetPointID, Transform> _setPoints;
        [Space]
        [SerializeField]
        public List<SortingGroup> _sortableObjects;
        [SerializeField]
        public List<SpotObject> _spotObjects;
        [SerializeField]
        public List<SpriteRenderer> _fadeRenderers;

        [Space]
        [SerializeField]
        public MovePoint _lobbyMovePoint;

        public Sequence _sequence;
        
        public readonly List<ITimelyRefresh> TimelyRefreshes = new ();

        public override string Name => nameof(HotelStaffRoom);
        /// <summary>
        /// Builds a new dictionary with the enum keys cast to int on every read.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints =>
            _setPoints.ToDictionary(item => (int)item.Key, item => item.Value);

        public override void Init(Hotel hotel)
        {
            base.Init(hotel);

            _sequence = Get2DSortFadeSequence(this, fadeDuration: 1.5f, isReverse: false);

            // The as-cast with ?. skips spot objects that do not implement IInitializable.
            _spotObjects.ForEach(it => (it as IInitializable)?.Init());
            _lobbyMovePoint.onPlayerEnter = () => { };
        }

        public void SubscribeObserver()
        {
            _lobbyMovePoint.SubscribeObserver();
            _spotObjects.ForEach(it => (it as ISubscriber)?.SubscribeObserver());

            // Each call appends the room again, so calling twice lists it twice.
            TimelyRefreshes.Add(this);
        }

        public bool CanEnter()
        {
            return true;
        }

        public string CannotEnterReason()
        {
            return string.Empty;
        }

        public override Transform GetCharacterSetPoint(int setPointID)
        {
            return InitCharacterPosition(_setPoints, setPointID);
        }

        public override async UniTask<bool> Enter()
        {
            gameObject.SetActive(true);
            // Tween target: the position held before MoveObjects and before the snap to
            // Hotel.Position below.
            Vector3 originalPosition = transform.position;

            MoveObjects(moveDirection: Vector2.left);
            transform.position = Hotel.Position;

            Hotel.NextCharacterRandomDirection = Utility.RandomDirection().x > 0 ? Direction.Right : Direction.Left;

            AudioManager.Instance.PlaySFX(SFXPlayID.MoveTransition);

            Sequence moveToNextSector = DOTween.Sequence();
            // With SetSpeedBased, DOTween reads HotelMoveSpeed as units per second, so the
            // duration grows with the distance from Hotel.Position back to originalPosition.
            moveToNextSector.Insert(0f, transform.DOMove(originalPosition, Hotel.HotelMoveSpeed)
                .SetSpeedBased(true));
            foreach (SortingGroup sortingGroup in _sortableObjects)
            {
                // Each group's order is reset to 1 before the fade sequence is inserted at time 0,
                // once per group.
                sortingGroup.sortingOrder = 1;
                moveToNextSector.Insert(0f, _sequence.MoveToCurrentSortingOrderAndReverseSequence());
            }
            // Flipping here makes the next Exit run the fade the other way.
            _sequence = _sequence.OppositeSequence();
            _spotObjects.ForEach(it => it.Idle());

            // The returned sequence is not joined to moveToNextSector, so its callbacks keep their
            // own timing.
            ShowSpotObjects();

            // Re-enables hotel movement shortly before the slide ends. With SectorMoveDistance 10
            // and HotelMoveSpeed 5, it fires at (10 - 0.95) / 5 = 1.81 s, when 0.95 units remain
            // at that speed.
            moveToNextSector.InsertCallback((Hotel.SectorMoveDistance - 0.95f) / Hotel.HotelMoveSpeed, () => Hotel.CanMove = true);

            await moveToNextSector.AsyncWaitForCompletion();

            return true;
        }
        public override async UniTask<bool> Exit()
        {
            Vector3 originalPosition = transform.position;

            MoveObjects(moveDirection: Vector2.right);

            AudioManager.Instance.PlaySFX(SFXPlayID.MoveTransition);

            Sequence moveToNextSector = DOTween.Sequence();
            moveToNextSector.Insert(0f, transform.DOMove(originalPosition, Hotel.HotelMoveSpeed)
                .SetSpeedBased(true));
            foreach (SortingGroup sortingGroup in _sortableObjects)
            {
                sortingGroup.sortingOrder = 1;
                moveToNextSector.Insert(0f, _sequence.MoveToCurrentSortingOrderAndReverseSequence());
            }
            _sequence = _sequence.OppositeSequence();
            _spotObjects.ForEach(it => it.Idle());

            HideSpotObjects();

            // Same idea with a 0.7 margin: distance 10 and speed 5 give (10 - 0.7) / 5 = 1.86 s,
            // slightly later than in Enter.
            moveToNextSector.InsertCallback((Hotel.SectorMoveDistance - 0.7f) / Hotel.HotelMoveSpeed, () => Hotel.CanMove = true);

            await moveToNextSector.AsyncWaitForCompletion();
            // Deactivated only after the tween completes, so the room stays visible while it
            // slides out.
            gameObject.SetActive(false);

            return true;
        }

        public void RefreshTimely()
        {
            _spotObjects.ForEach(it => it.RefreshTimely());
        }
        public Sequence ShowSpotObjects()
        {
            Sequence sequence = DOTween.Sequence();

            foreach (SpotObject spotObject in _spotObjects)
            {
                // Each object appears at its own _poppingDuration and is highlighted at its
                // _highlightingDuration. Both times count from the start of this sequence, not
                // from one another.
                sequence.InsertCallback(spotObject._poppingDuration, () =>
                {
                    spotObject.Show();
                    AudioManager.Instance.PlaySFX(SFXPlayID.ObjectAppear);
                });
                sequence.InsertCallback(spotObject._highlightingDuration, () =>
                {
                    spotObject.Highlight();
                });
            }

            return sequence;
        }
        public Sequence HideSpotObjects()
        {
            Sequence sequence = DOTween.Sequence();

            foreach (SpotObject spotObject in _spotObjects)
            {
                sequence.InsertCallback(spotObject._poppingDuration, () =>
                {
                    spotObject._isPopped = true;
                    spotObject._isEntered = true;
                    spotObject.Hide();
                });
            }

            return sequence;
        }
    }
}
