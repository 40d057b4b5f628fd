/*
 * Pool sector of the hotel. Init gathers the time refreshers and spot objects among its children,
 * RefreshDaily places the day's selected guests, and each time notification shows the one guest
 * indexed by that time. TodaySetGuests is the shared list: RefreshDaily fills it, and both the
 * observer and IsCharacterInWater index it by the current TimeID, so RefreshDaily must run before
 * either of them. Enter and Exit wait on the transition sequence, while Down and Up build the
 * tweens that slide the whole sector.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;

#endregion

namespace Obmelia.PlayScene.Hotel.Pool
{
    public class HotelPool : HotelSector, ISubscriber, ITimelyRefresh, IDailyRefresh
    {
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints = new();
        [Space] [SerializeField] public List<GameObject> _guests;

        [Space] [SerializeField] public List<SortingGroup> _sortableObjects;
        [SerializeField] public List<SpotObject> _spotObjects;
        [SerializeField] public List<SpriteRenderer> _fadeRenderers = new();

        [Space] [SerializeField] public MovePoint _lobbyMovePoint;

        public Sequence _sequence;

        public readonly List<ITimelyRefresh> TimelyRefreshes = new();
        public readonly List<GameObject> TodaySetGuests = new();

        #region Getter

        public override string Name => "Pool";

        /// <summary>
        /// Builds a new dictionary on every access, converting each SetPointID key to its int value
        /// for the base sector.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints =>
            _setPoints.ToDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value);
        public override string Floor => "Room";

        #endregion

        public override void Init(Hotel hotel)
        {
            base.Init(hotel);

            TimelyRefreshes.Clear();
            // Iterating a Transform visits direct children only, so refreshers and spot objects
            // nested deeper are not collected.
            foreach (Transform child in transform)
            {
                if (child.TryGetComponent(out ITimelyRefresh timelyRefresh))
                    TimelyRefreshes.Add(timelyRefresh);

                if (!child.TryGetComponent(out SpotObject spotObject))
                    continue;
                spotObject.Init();

                _spotObjects.Add(spotObject);
            }

            // Serialized guests are moved under the pool and deactivated, and then the list is
            // emptied. The day's guests come from RefreshDaily instead.
            foreach (GameObject guest in _guests)
            {
                guest.transform.SetParent(transform);
                guest.SetActive(false);
            }

            _guests.Clear();
            TodaySetGuests.Clear();
        }

        public void SubscribeObserver()
        {
            // Registrations under the pool mediation key are removed before the two handlers below
            // are added.
            ObserverManager.UnregisterObserversOnceInstance(Mediation.Hotel.Pool);
            ObserverManager.UnregisterObserversForHandlerIds((int)Mediation.Hotel.Pool);

            ObserverManager.RegisterObserverForHandlerId(TimeManager.CurrentTimeID,
                (notifyData) =>
                {
                    if (notifyData is TimeID timeID)
                    {
                        // The TimeID's int value indexes TodaySetGuests, so the list needs at
                        // least value + 1 entries. For example, a time with value 2 shows the
                        // third guest and hides every other one.
                        GameObject todaySetGuest = TodaySetGuests[(int)timeID];
                        foreach (GameObject guest in TodaySetGuests)
                            if (guest == todaySetGuest)
                                guest.SetActive(true);
                            else
                                guest.SetActive(false);

                        // After the guest swap, each spot object that is also an ISubscriber
                        // renews its own subscriptions.
                        foreach (SpotObject spotObject in _spotObjects)
                        {
                            if (spotObject.TryGetComponent(out ISubscriber subscriber))
                                subscriber.SubscribeObserver();
                        }
                    }
                }, Mediation.Hotel.Pool);

            ObserverManager.RegisterObserverForHandlerId((int)MiniGameID.HotelPool_Beach,
                (notifyData) =>
                {
                    // When the beach mini game notifies, the player's skeleton tint is reset to
                    // white.
                    Hotel.Player.Character.Body.SkeletonAnimation.Skeleton.SetColor(Color.white);
                }, MiniGameID.HotelPool_Beach);
        }

        public override Transform GetCharacterSetPoint(int setPointID)
        {
            return _setPoints[(SetPointID)setPointID];
        }

        /// <summary>
        /// Waits for the stored transition sequence before the base enter logic runs. Exit does the
        /// same before the base exit.
        /// </summary>
        public override async UniTask<bool> Enter()
        {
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

        #region Implementation of IDailyRefresh

        public void RefreshDaily()
        {
            TodaySetGuests.Clear();
            // Only guests selected for today are placed. A guest whose event is not yet cleared
            // contributes its own GameObject; otherwise it contributes its Idle child object.
            foreach (Intro.Guest guest in Hotel.Guests)
            {
                if (guest.Data.IsTodaySelected is false)
                    continue;

                TodaySetGuests.Add(!PlayDataManager.PlayData.Event.IsClear(guest.Data.GuestID)
                                       ? guest.gameObject
                                       : guest.Idle.gameObject);
                guest.transform.SetParent(transform);
                guest.transform.localPosition = Vector3.zero;
            }

            // All placed guests start hidden until the time handler activates the one for the
            // current time.
            foreach (GameObject todaySetGuest in TodaySetGuests)
                todaySetGuest.SetActive(false);
        }

        #endregion

        #region Animation

        public Sequence Down()
        {
            // Only set point HotelRightL picks left. Example starting at (0,0) going left: the
            // sector sinks 3.3 and shifts +4 in x, jumps to (-20,0), then tweens by (-16,+3.3) to
            // (-36,3.3). The OnComplete tweens are not part of the returned Sequence, so awaiting
            // it does not wait for them.
            Vector3 originalPosition = transform.localPosition;
            Vector2 moveDirection =
                CurrentSetPoint == (int)SetPointID.HotelRightL ? Vector2.left : Vector2.right;
            return DOTween.Sequence()
                         .Join(transform.DOLocalMoveY(-3.3f, 0.5f).SetEase(Ease.OutSine).SetRelative())
                         .Join(transform.DOLocalMoveX(4, 0.5f).SetEase(Ease.InSine).SetRelative())
                         .OnComplete(
                              () =>
                              {
                                  transform.localPosition = originalPosition + (Vector3)moveDirection * 20f;

                                  transform.DOLocalMoveY(3.3f, 0.5f).SetEase(Ease.OutSine).SetRelative();
                                  transform.DOLocalMoveX(16f * moveDirection.x, 0.5f).SetEase(Ease.OutSine)
                                           .SetRelative();
                              });
        }

        public Sequence Up()
        {
            // Waits 0.3 s and sinks 5 over 0.6 s, then snaps back to the saved position and rises
            // 5, so it ends 5 above where it started.
            Vector3 originalPosition = transform.localPosition;
            return DOTween.Sequence()
                         .Join(transform.DOLocalMoveY(-5f, 0.6f).SetEase(Ease.InSine).SetRelative()
                                        .SetDelay(0.3f))
                         .OnComplete(
                              () =>
                              {
                                  transform.localPosition = originalPosition;
                                  transform.DOLocalMoveY(5f, 0.6f).SetEase(Ease.OutExpo).SetRelative();
                              });
        }

        public bool IsCharacterInWater(GameObject guest)
        {
            Vector3 guestPos = guest.transform.position;
            Vector3 lobbyMovePointPos = Hotel.Lobby.MovePoint.transform.position;
            GameObject todaySetGuest = TodaySetGuests[(int)TimeManager.CurrentTimeID];

            // True only when the guest is the current time's guest and matches the lobby move
            // point within float tolerance on all three axes.
            if (guest == todaySetGuest &&
                Mathf.Approximately(guestPos.x, lobbyMovePointPos.x) &&
                Mathf.Approximately(guestPos.y, lobbyMovePointPos.y) &&
                Mathf.Approximately(guestPos.z, lobbyMovePointPos.z))
                return true;

            return false;
        }

        #endregion
    }
}
