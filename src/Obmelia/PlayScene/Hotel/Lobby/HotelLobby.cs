/*
 * Lobby hotel sector. On Init it joins the timely and daily timers, shows itself, initializes
 * every spot object, sorts its sorting groups by descending order, and applies play data. Entering
 * runs the timely and daily refreshes only if the base sector allows it. Exiting stops the beach
 * move fade and deactivates the lobby. The timely refresh fans out to registered refreshers, opens
 * the staff room once mission A004 is completed, rebuilds today's guest list, and runs the beach
 * sprite fade while A011 is activated or running. The daily refresh switches on guests whose data
 * says they spawn today.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;
using Obmelia.PlayScene.Hotel.Intro;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.Hotel.Lobby
{
    public partial class HotelLobby : HotelSector, IPlayDataApply, ISubscriber, ITimelyRefresh, IDailyRefresh
    {
        #region Cache
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints;
        [Space, SerializeField] public List<SortingGroup> _sortableObjects;
        [SerializeField] public List<SpotObject> _spotObjects;
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;

        [Space, SerializeField] public List<GameObject> _guests;

        [Space, SerializeField] public MovePoint _townMovePoint;
        [SerializeField] public MovePoint _closedStaffRoomMovePoint;
        [SerializeField] public MovePoint _openedStaffRoomMovePoint;
        [SerializeField] public MovePoint _openedStaffRoomArrowMovePoint;

        [Space, SerializeField] public SpriteRenderer _beachMoveSpriteRenderer;
        #endregion

        #region Field
        public Sequence _sequence;
        public Sequence _beachMoveSpriteSequence;
        /// <summary>
        /// Each entry is notified, in list order, at the start of RefreshTimely.
        /// </summary>
        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        /// <summary>
        /// Cleared and rebuilt on each RefreshTimely from _guests that have a Guest component and
        /// pass IsGuestToday.
        /// </summary>
        public readonly List<GameObject> TodaySetGuests = new();
        #endregion

        #region Property
        public override string Name => nameof(HotelLobby);


        /// <summary>
        /// Builds a new dictionary on every access, converting SetPointID keys to int; on a miss,
        /// GetCharacterSetPoint reads it twice.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(kvp => (int)kvp.Key, kvp => kvp.Value);
        public override string Floor => "LobbyFloor";
        #endregion

        #region Init
        public override void Init(Hotel hotel)
        {
            TimelyTimer.AddObserver(this);
            DailyTimer.AddObserver(this);
            Show();

            foreach (var spawnable in _spotObjects)
            {
                // The scale is stored before Init runs, so Init sees the scale set in the scene.
                spawnable.OriginalScale = spawnable.transform.localScale;
                spawnable.Init();
            }

            // Puts the highest sortingOrder first; the same sort runs again whenever a character's
            // zone changes.
            _sortableObjects.SortByDescending(item => item.sortingOrder);
            ApplyPlayData();

            ZonePointObserver.Observe(GetPlayArea(PlayAreaType.Lobby));
            // Only characters added after this subscription get a zone watcher. AddTo(this) ends
            // both subscriptions together with this component.
            PlayingCharacterProxy.Instance.PlayingCharacterMap.ObserveAdd().Subscribe(pair =>
            {
                pair.Value.GetPlayerZone().Subscribe(zone =>
                {
                    _sortableObjects.SortByDescending(item => item.sortingOrder);
                });
            }).AddTo(this);
            // AddUnique keeps each spawned box in the zone point list at most once, even when the
            // box is notified more than once.
            UISubject.Instance.BoxObjectSpawnListNotify.Subscribe(box =>
            {
                ZonePointObserver.ZonePointList.AddUnique(box);
            }).AddTo(this);
            UISubject.Instance.BoxObjectSpawnListNotify.Subscribe(box =>
            {
                ZonePointObserver.ZonePointList.AddUnique(box);
            }).AddTo(this);
        }

        public void ApplyPlayData()
        {
            var playData = PlayDataProxy.Instance;
            playData.DayCount.UpdateValue();
            playData.CityIndex.UpdateValue();
        }

        public void SubscribeObserver()
        {
            var playData = PlayDataProxy.Instance;
            // A change in DayCount triggers a timely refresh through this callback.
            playData.DayCount.AddCallback(_ =>
            {
                RefreshTimely();
            });
        }

        public override Transform GetCharacterSetPoint(int setPointID)
        {
            // Example: an ID with no entry falls back to TownSetPoint. If that key is missing too,
            // the dictionary indexer throws KeyNotFoundException.
            return SetPoints.TryGetValue(setPointID, out var setPoint) ? setPoint : SetPoints[(int)SetPointID.TownSetPoint];
        }
        #endregion

        #region Show & Hide
        public override async UniTask<bool> Enter()
        {
            // When the base sector refuses entry, no refresh runs and false is passed on.
            var canEnter = await base.Enter();
            if (!canEnter)
                return false;

            RefreshTimely();
            RefreshDaily();

            return true;
        }

        public override async UniTask<bool> Exit()
        {
            var canExit = await base.Exit();
            if (!canExit)
                return false;

            // The fade is killed before the lobby is deactivated, so it does not keep running on a
            // hidden renderer.
            _beachMoveSpriteSequence?.Kill();
            gameObject.SetActive(false);

            return true;
        }

        public override void Show()
        {
            gameObject.SetActive(true);
        }

        public override void Hide()
        {
            gameObject.SetActive(false);
        }
        #endregion

        #region Method
        public void RefreshTimely()
        {
            TimelyRefreshes.ForEach(timer => timer.RefreshTimely());

            // The staff room move points only switch to opened here; nothing in this method
            // switches them back.
            if (MissionManager.Instance.GetMissionDTO(MissionID.A004).GetCurMission().MissionState is MissionState.Completed)
            {
                _closedStaffRoomMovePoint.gameObject.SetActive(false);
                _openedStaffRoomMovePoint.gameObject.SetActive(true);
                _openedStaffRoomArrowMovePoint.gameObject.SetActive(true);
            }

            TodaySetGuests.Clear();
            foreach (var guest in _guests)
            {
                if(guest.TryGetComponent(out Guest _) && IsGuestToday(guest))
                    TodaySetGuests.Add(guest);
            }

            if (MissionManager.Instance.GetMissionDTO(MissionID.A011).GetCurMission().MissionState is MissionState.Activated or MissionState.Running)
            {
                // The previous fade is killed before a new one starts, so repeated timely
                // refreshes do not stack tweens on the same renderer.
                _beachMoveSpriteSequence?.Kill();
                _beachMoveSpriteSequence = _beachMoveSpriteRenderer.DoFade(0, 1f, 30f).SetEase(Ease.Linear);
            }
            else
            {
                _beachMoveSpriteSequence?.Kill();
            }
        }

        public void RefreshDaily()
        {
            // Compares every guest with every guest data entry: 3 guests and 5 entries make 15
            // checks. A match needs the object name to equal the unlocalized occupation and
            // TodaySpawn to be true. This only activates guests; it never deactivates them.
            _guests.ForEach(guest => PlayDataProxy.Instance.GuestDatas.ForEach(guestData =>
            {
                if (guest.name == guestData.Occupation.UnLocalized() && guestData.TodaySpawn.Value)
                    guest.SetActive(true);
            }));

            // Runs on every daily refresh, including each successful Enter.
            MissionManager.Instance.ActivateMission(MissionID.Hotel_Help, MissionID.Hotel_Daily_Help);
        }
        #endregion
    }
}
