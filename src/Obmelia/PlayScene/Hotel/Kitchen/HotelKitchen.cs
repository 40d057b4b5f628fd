/*
 * Kitchen sector of the hotel. It brings its spot objects, refrigerator and pan into play-data
 * application and observer subscription, and it decides when the player may enter. Enter leaves
 * only this sector and its objects active. Exit tweens the camera upward, then deactivates the
 * sectors and restores the camera. ShowSequence and HideSequence tween the sorting order of every
 * listed SortingGroup, and RefreshTimely forwards to each registered ITimelyRefresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using PathCreation;
using UnityEngine;
using UnityEngine.Rendering;
using Sequence = DG.Tweening.Sequence;

namespace Obmelia.PlayScene.Hotel.Kitchen
{
    public partial class HotelKitchen : HotelSector, IPlayDataApply, ISubscriber, IHaveEnterCondition, ITimelyRefresh
    {
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints;
        [Space]
        [SerializeField] public List<SortingGroup> _sortableObjects;
        [SerializeField] public List<SpotObject> _spotObjects;
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;
        [Space]
        [SerializeField] public MovePoint _elevatorMovePoint;

        public override string Name => "厨房";
        /// <summary>
        /// Builds a new dictionary on every read, converting each enum key to its int through
        /// FromSetpointID.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(keyValuePair => keyValuePair.Key.FromSetpointID(), keyValuePair => keyValuePair.Value);
        public override string Floor => "Floor2";

        public Sequence _sequence;

        public override void Init(Hotel hotel)
        {
            base.Init(hotel);
            // A zero-duration fade to alpha 1 makes every fade renderer fully opaque at once;
            // SetUpdate(true) lets it run regardless of Unity's time scale.
            _fadeRenderers.ForEach(sr => sr.DOFade(1, 0).SetUpdate(true));
        }

        public void ApplyPlayData()
        {
            _spotObjects.ForEach(spotObject => spotObject.Init());
            _hotel._planController._refrigeratorPlanController._hotelRefrigerator.Init();
            _hotel._planController._panPlanController._hotelPan.Init();
        }

        public void SubscribeObserver()
        {
            _elevatorMovePoint.Observable()?.Register(() => _hotel.MoveTo(_elevatorMovePoint.TargetID));
            _hotel._planController._refrigeratorPlanController._hotelRefrigerator.SubscribeObserver();
            _hotel._planController._panPlanController._hotelPan.SubscribeObserver();
        }

        public bool CanEnter()
        {
            if (_hotel._floorID == FloorID._0)
            {
                return true;
            }

            // Floor _0 always allows entry; floor _1 allows it only while the Santa actor's
            // GameObject is active; any other floor refuses.
            return _hotel._floorID == FloorID._1 && _hotel._santaActor3D.Value.gameObject.activeSelf;
        }

        public override Transform GetCharacterSetPoint(int setPointID)
        {
            // Only IDs 9, 10 and 11 map to set points here, e.g. 10 returns SetPoint10; any other
            // ID yields null.
            if (setPointID == 9) return _setPoints[SetPointID.SetPoint09];
            if (setPointID == 10) return _setPoints[SetPointID.SetPoint10];
            if (setPointID == 11) return _setPoints[SetPointID.SetPoint11];

            return null;
        }

        public override async UniTask<bool> Enter()
        {
            _hotel._sectors.Values.Where(sector => sector != this).ForEach(sector => sector.gameObject.SetActive(false));
            gameObject.SetActive(true);
            _hotel._santaActor3D.Value.gameObject.SetActive(true);
            _hotel._santaActor3D.Value.Set1(RoleAction1.Idle);
            _hotel._santaActor3D.Value.Set2(RoleAction2.Idle);

            // Every sector's objects, this one's included, are hidden first, so the next line
            // leaves only the kitchen's objects active.
            _hotel._sectors.Values.ForEach(sector => sector.GetSectorObjects().ForEach(go => go.SetActive(false)));
            GetSectorObjects().ForEach(go => go.SetActive(true));

            return true;
        }

        public override async UniTask<bool> Exit()
        {
            const float targetY = 200;

            var originalPosition = _hotel._cameraMovePoint.transform.position;
            var targetPosition = new Vector3(originalPosition.x, targetY, originalPosition.z);

            var sequence = DOTween.Sequence();

            // Moves the camera point to y = 200 over one second, keeping its x and z.
            sequence.Join(_hotel._cameraMovePoint.transform.DOMove(targetPosition, 1).SetEase(Ease.InOutSine));

            sequence.OnComplete(() =>
            {
                _hotel._sectors.Values.Where(sector => sector != this).ForEach(sector => sector.gameObject.SetActive(false));

                gameObject.SetActive(false);
                _hotel._blocker.SetActive(false);

                // Restoring the camera after the tween means the next sector starts from the
                // original view rather than from y = 200.
                _hotel._cameraMovePoint.transform.position = originalPosition;
            });

            // SetLink kills the tween if this GameObject is destroyed; the method returns only
            // after the tween has ended.
            await sequence.SetLink(gameObject).AsyncWaitForCompletion();
            _hotel._blocker.SetActive(false);

            return true;
        }

        public Sequence ShowSequence()
        {
            // After a 0.2 s pause, tweens every SortingGroup over 0.2 s from the first group's
            // current order to 9; HideSequence targets 10 instead. The first list entry supplies
            // the start value, so the list must not be empty.
            const int sortOrder = 10;

            return DOTween.Sequence()
                          .AppendInterval(0.2f)
                          .Append(DOTween.To(() => _sortableObjects[0].sortingOrder, value => _sortableObjects.ForEach(sortableObject => sortableObject.sortingOrder = value), sortOrder - 1, 0.2f).SetEase(Ease.InOutCubic));
        }

        public Sequence HideSequence()
        {
            const int sortOrder = 10;

            return DOTween.Sequence()
                          .AppendInterval(0.2f)
                          .Append(DOTween.To(() => _sortableObjects[0].sortingOrder, value => _sortableObjects.ForEach(sortableObject => sortableObject.sortingOrder = value), sortOrder, 0.2f).SetEase(Ease.InOutCubic));
        }

        public readonly List<ITimelyRefresh> TimelyRefreshes = new List<ITimelyRefresh>();

        public void RefreshTimely()
        {
            TimelyRefreshes.ForEach(timelyRefresh => timelyRefresh.RefreshTimely());
        }
    }
}
