/*
 * Room sector of the hotel. Init collects the direct children that refresh on time and initializes
 * its spot objects, and RefreshTimely passes the call on to those refreshers. On each time change,
 * spot objects that subscribe renew their subscriptions. The room can always be entered. Enter and
 * Exit wait on the stored transition sequence, and Down and Up build the slide tweens, with the
 * current set point choosing the direction.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;

#endregion

namespace Obmelia.PlayScene.Hotel.Room
{
    public class HotelRoom : HotelSector, ISubscriber, IHaveEnterCondition, ITimelyRefresh
    {
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints = new();
        [Space] [SerializeField] public List<SortingGroup> _sortableObjects;
        [SerializeField] public List<SpotObject> _spotObjects;
        [SerializeField] public List<SpriteRenderer> _fadeRenderers = new();

        [Space] [SerializeField] public MovePoint _elevatorMovePoint;

        public Sequence _sequence;
        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        #region Getter

        public override string Name => "Room";

        /// <summary>
        /// Rebuilt as a new dictionary with int keys on every read.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints =>
            _setPoints.ToDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value);
        public override string Floor => "Room";

        #endregion

        public override void Init(Hotel hotel)
        {
            base.Init(hotel);

            TimelyRefreshes.Clear();
            // Only direct children are scanned. Each SpotObject's Init runs after
            // base.Init(hotel), which spot objects such as HotelRoomTable rely on when they reach
            // HotelRoom.Hotel.
            foreach (Transform child in transform)
            {
                if (child.TryGetComponent(out ITimelyRefresh timelyRefresh))
                    TimelyRefreshes.Add(timelyRefresh);

                if (!child.TryGetComponent(out SpotObject spotObject))
                    continue;
                spotObject.Init();
                _spotObjects.Add(spotObject);
            }
        }

        public void SubscribeObserver()
        {
            // On every time change, spot objects that implement ISubscriber are asked to subscribe
            // again.
            TimeManager.Instance.OnTimeChanged.Subscribe(new Observer<TimeID>
            {
                _name = name,
                _action = timeID =>
                {
                        foreach (SpotObject spotObject in _spotObjects)
                            if (spotObject.TryGetComponent(out ISubscriber subscriber))
                                subscriber.SubscribeObserver();
                },
            });
        }

        /// <summary>
        /// The room never blocks entry, so the reason string is always empty.
        /// </summary>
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
            return _setPoints[(SetPointID)setPointID];
        }

        public override async UniTask<bool> Enter()
        {
            // Enter and Exit both wait for the stored transition sequence before the base sector
            // logic runs.
            await _sequence.ToUniTask();
            return await base.Enter();
        }

        public override async UniTask<bool> Exit()
        {
            await _sequence.ToUniTask();
            return await base.Exit();
        }

        #region Implementation of ITimelyRefresh

        public void RefreshTimely()
        {
            foreach (ITimelyRefresh timelyRefresh in TimelyRefreshes)
                timelyRefresh.RefreshTimely();
        }

        #endregion

        #region Animation

        public Sequence Down()
        {
            // Example from (0,0) going right, which is any set point other than HotelLeft: the
            // sector sinks 6 and moves +10, jumps to (20,0), then tweens by (+20,+6) to (40,6).
            // The OnComplete tweens are separate from the returned Sequence.
            Vector3 originalPosition = transform.localPosition;
            Vector2 moveDirection =
                CurrentSetPoint == (int)SetPointID.HotelLeft ? Vector2.left : Vector2.right;
            return DOTween.Sequence()
                         .Join(transform.DOLocalMoveY(-6f, 0.5f).SetEase(Ease.OutSine).SetRelative())
                         .Join(transform.DOLocalMoveX(10f * moveDirection.x, 0.5f).SetEase(Ease.InSine)
                                .SetRelative())
                         .OnComplete(
                              () =>
                              {
                                  transform.localPosition = originalPosition + (Vector3)moveDirection * 20f;

                                  transform.DOLocalMoveY(6f, 0.5f).SetEase(Ease.OutSine).SetRelative();
                                  transform.DOLocalMoveX(20f * moveDirection.x, 0.5f).SetEase(Ease.OutSine)
                                           .SetRelative();
                              });
        }

        public Sequence Up()
        {
            // Waits 0.3 s and sinks 3.3, then snaps back to the saved position and rises 3.3,
            // ending 3.3 above its start.
            Vector3 originalPosition = transform.localPosition;
            return DOTween.Sequence()
                         .Join(transform.DOLocalMoveY(-3.3f, 0.6f).SetEase(Ease.InSine).SetRelative()
                                        .SetDelay(0.3f))
                         .OnComplete(
                              () =>
                              {
                                  transform.localPosition = originalPosition;
                                  transform.DOLocalMoveY(3.3f, 0.6f).SetEase(Ease.OutExpo).SetRelative();
                              });
        }

        #endregion
    }
}
