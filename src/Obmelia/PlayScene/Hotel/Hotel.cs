/*
 * A spot built from sectors keyed by SectorID, with the previous and current sector for this spot
 * stored in Data under its SpotID. Init seeds both entries at MainEntrance and hands this hotel to
 * every sector. Enter, Exit, Show and Hide act on whichever sector CurrentSector names at that
 * moment. MoveSector enters the target sector before exiting the current one, and only when both
 * succeed does it update PrevSector and CurrentSector. Play-data refreshes come from observer
 * events, and timely and daily refreshes are forwarded to the TimelyRefreshes list.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using Sequence = DG.Tweening.Sequence;

namespace Obmelia.PlayScene.Hotel
{
    public partial class Hotel : Spot, ILocalizable, ISubscriber, ITimelyRefresh, IDailyRefresh
    {
        /// <summary>
        /// The key order of this dictionary is what Distance measures, so reordering entries
        /// changes distances.
        /// </summary>
        [SerializeField] public SerializedDictionary<SectorID, HotelSector> _sectors;

        [Space] [SerializeField] public List<SpriteRenderer> _fadeRenderers;
        [SerializeField] public HotelElevatorSelectUI _hotelElevatorSelectUI;

        public Sequence _sequence;

        /// <summary>
        /// RefreshTimely and RefreshDaily forward to each entry in this list.
        /// </summary>
        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        /// <summary>
        /// SetCurrentSector sets this flag when the target is the Elevator, instead of refreshing
        /// the elevator's play data straight away.
        /// </summary>
        public bool _isInitElevatorAfterMoveSpot = false;

        /// <summary>
        /// Reads and writes the Data.PrevSpots entry for this SpotID, which Init creates, so it is
        /// only usable after Init.
        /// </summary>
        public SectorID PrevSector
        {
            get => Data.PrevSpots[SpotID];
            set => Data.PrevSpots[SpotID] = value;
        }

        public SectorID CurrentSector
        {
            get => Data.CurrentSpots[SpotID];
            set => Data.CurrentSpots[SpotID] = value;
        }

        /// <summary>
        /// Builds a new dictionary on every access, casting each SectorID key to int.
        /// </summary>
        public override IReadOnlyDictionary<int, IReadOnlyDictionary<int, Transform>> SetPoints =>
            _sectors.ToDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value.SetPoints);

        public override bool IsCanExitToMapSpot => _sectors[CurrentSector].IsCanExitToMapSpot;

        public override string Name => _sectors[CurrentSector].Name;

        public SectorID _editorFromSector = SectorID.MainEntrance;
        public SectorID _editorToSector = SectorID.MainEntrance;

        public Dictionary<SectorID, string> GetSectorLabels()
        {
            return _sectors.ToDictionary(keyValuePair => keyValuePair.Key, keyValuePair => keyValuePair.Value.SectorLabel);
        }

        public override void Init(SpotID spotID)
        {
            base.Init(spotID);

            // Both entries start at MainEntrance, so PrevSector and CurrentSector can be read as
            // soon as Init returns.
            Data.PrevSpots.Add(spotID, SectorID.MainEntrance);
            Data.CurrentSpots.Add(spotID, SectorID.MainEntrance);

            _sectors.ForEach(pair => pair.Value.Init(this));
        }

        public async UniTask ApplyLocalizeData()
        {
            // The sector tasks are discarded rather than awaited, so this method finishes without
            // waiting for any sector to localize.
            foreach (var sector in _sectors.Values) _ = sector.ApplyLocalizeData();

            _hotelElevatorSelectUI.ApplyLocalizeData();
        }

        public override void ApplyPlayData()
        {
            foreach (var sector in _sectors.Values)
            {
                _ = sector.ApplyPlayData();
            }
        }

        public void SubscribeObserver()
        {
            // Completing any of these mini-games re-applies play data to every sector.
            Observer.Subscribe(ObserverEvent.OnCompleteFrontDoorFixMiniGame, ApplyPlayData);
            Observer.Subscribe(ObserverEvent.OnCompleteElevatorFixMiniGame, ApplyPlayData);
            Observer.Subscribe(ObserverEvent.OnCompleteRoom1ReleaseMiniGame, ApplyPlayData);
            Observer.Subscribe(ObserverEvent.OnCompleteRoom2ReleaseMiniGame, ApplyPlayData);
            Observer.Subscribe(ObserverEvent.OnCompleteRoom3ReleaseMiniGame, ApplyPlayData);
            Observer.Subscribe(ObserverEvent.OnCompleteRoomA2PhoneMiniGame, ApplyPlayData);
            Observer.Subscribe(ObserverEvent.OnCompleteRoomA3PhoneMiniGame, ApplyPlayData);
            Observer.Subscribe(ObserverEvent.OnCompleteRoomB3PhoneMiniGame, ApplyPlayData);
            Observer.Subscribe(ObserverEvent.OnCompleteWarehouseMiniGame, ApplyPlayData);
        }

        public override int Distance(int from, int to)
        {
            // Gives the signed difference of positions in key order. With keys ordered A, B, C, a
            // move from C to A returns 2 - 0 = 2, and a move from A to C returns -2.
            return _sectors.Keys.ToList().IndexOf((SectorID)from) - _sectors.Keys.ToList().IndexOf((SectorID)to);
        }

        public override string GetSectorName(int sectorID)
        {
            return _sectors[(SectorID)sectorID].Name;
        }

        public override bool CanMoveSector(int sectorID)
        {
            return _sectors[(SectorID)sectorID].CanMoveSectorIn();
        }

        public override string CannotMoveSectorReason(int sectorID)
        {
            return _sectors[(SectorID)sectorID].CannotMoveSectorInReason();
        }

        public override Transform GetCharacterSetPoint(int sectorID, int setPointID)
        {
            return _sectors[(SectorID)sectorID].SetPoints[setPointID];
        }

        public Vector2 GetMoveDirection(SectorID from, SectorID to)
        {
            // The vector is normalized in 3D and the z component is then dropped, so a z offset
            // between sectors shortens the 2D result.
            return (_sectors[to].transform.localPosition - _sectors[from].transform.localPosition).normalized;
        }

        public override async UniTask<bool> Enter()
        {
            // If the base class refuses entry, nothing below runs and no UI changes.
            if (!await base.Enter()) return false;

            CommonUIManager.Instance.ShowHeroineSummaryPanel();

            Observer.Notify(ObserverEvent.OnInitSector);

            Show();

            // Entry always leaves the elevator selector hidden, because ShowElevatorSelectUI
            // toggles it instead of forcing it on.
            _hotelElevatorSelectUI.gameObject.SetActive(false);

            AudioManager.RunBGList(BGList.Hotel);

            return true;
        }

        public override async UniTask<bool> Exit()
        {
            var sector = _sectors[CurrentSector]; // a sector move changes CurrentSector meanwhile
            if (!await base.Exit()) return false;
            // If the sector refuses to exit, false is returned even though the base exit has
            // already completed.
            if (!await sector.Exit()) return false;
            // While staying, the method reports success but leaves the summary panel and the hotel
            // visible.
            if (IsStaying) return true;

            CommonUIManager.Instance.HideHeroineSummaryPanel();

            Observer.Notify(ObserverEvent.OnCloseSector);

            Hide();

            return true;
        }

        public override void Show()
        {
            gameObject.SetActive(true);

            _sectors[CurrentSector].ShowSetPoints();
        }

        public override void Hide()
        {
            gameObject.SetActive(false);

            _sectors[CurrentSector].HideSetPoints();
        }

        public override async UniTask MoveSector(int sectorID)
        {
            // If either step refuses, the method returns with PrevSector and CurrentSector
            // unchanged. Assigning PrevSector before CurrentSector makes it record the sector
            // being left.
            if (!await _sectors[(SectorID)sectorID].Enter()) return;
            if (!await _sectors[CurrentSector].Exit()) return;

            PrevSector = CurrentSector;
            CurrentSector = (SectorID)sectorID;

            // This toggles the selector, so each successful move flips its visibility.
            ShowElevatorSelectUI();
        }

        public override void SetCurrentSector(int sectorID)
        {
            // This only records the sector and calls no Enter or Exit. For the Elevator the
            // refresh is deferred through the flag, and for any other sector the elevator's play
            // data is refreshed now.
            CurrentSector = (SectorID)sectorID;

            if (sectorID != (int)SectorID.Elevator)
            {
                _ = _sectors[SectorID.Elevator].ApplyPlayData();
            }
            else
            {
                _isInitElevatorAfterMoveSpot = true;
            }
        }

        public List<ButtonUIData> GetSectorUIDatas()
        {
            // Only sectors selectable from the current spot get a button. Each button moves
            // through SpotManager with the sector key. The can-move state and the reason are read
            // once, when the list is built.
            var keyValuePairs = _sectors.Where(keyValuePair => keyValuePair.Value.IsCanSelectableByCurSpot()).ToList();
            List<ButtonUIData> sectorUIDatas =
                keyValuePairs.Select(keyValuePair =>
                        new ButtonUIData(keyValuePair.Value.SelectButtonName, keyValuePair.Value.SelectButtonIcon,
                            () => _ = SpotManager.Instance.MoveSector((int)keyValuePair.Key), _sectors[keyValuePair.Key].CanMoveSectorIn(),
                            _sectors[keyValuePair.Key].CannotMoveSectorInReason()))
                    .ToList();

            return sectorUIDatas;
        }

        public void ShowElevatorSelectUI()
        {
            // ReDraw runs whether the selector has just been shown or hidden.
            _hotelElevatorSelectUI.gameObject.SetActive(!_hotelElevatorSelectUI.gameObject.activeSelf);
            _ = _hotelElevatorSelectUI.ReDraw();
        }

        public void RefreshTimely()
        {
            // SetUpdate(true) makes the one-second delay ignore Time.timeScale, so the forwarding
            // still happens while the game is paused.
            DOTween.Sequence()
                .AppendInterval(1f)
                .AppendCallback(() =>
                {
                    foreach (ITimelyRefresh timelyRefreshObject in TimelyRefreshes)
                    {
                        timelyRefreshObject.RefreshTimely();
                    }
                })
                .SetUpdate(true);
        }

        public void RefreshDaily()
        {
            // Unlike RefreshTimely, this forwards immediately, with no delay.
            foreach (ITimelyRefresh timelyRefreshObject in TimelyRefreshes)
            {
                timelyRefreshObject.RefreshDaily();
            }
        }
    }
}
