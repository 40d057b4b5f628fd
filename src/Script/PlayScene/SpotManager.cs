/*
 * Owns the scene's spots keyed by SpotID and tracks which spot and sector are current. Enter,
 * Exit, MoveSector and Shortcut each run the same sequence: the old spot gets OnSpotExit,
 * CurrentSpot or CurrentSector changes, and the new spot gets OnSpotEnter, followed by a
 * notification on the matching observable. Enter, Exit and MoveSector read the IsEnteringSpot,
 * IsExitingSpot and IsMovingSpotSector flags to refuse a transition while another is running.
 * Queries, mission and event calls and the timely and daily refreshes are forwarded to the Spot
 * stored under the given SpotID; an unknown SpotID throws KeyNotFoundException from the dictionary
 * indexer.
 */
using Cysharp.Threading.Tasks;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public class SpotManager : OdinSingleton<SpotManager>, IInitializable, ILocalizable, ITimelyRefresh, IDailyRefresh
    {
        [SerializeField] public Dictionary<SpotID, Spot> _spots;

        public bool IsEnteringSpot { get; set; }
        public bool IsExitingSpot { get; set; }
        public bool IsMovingSpotSector { get; set; }

        /// <summary>
        /// These are the start values before any transition: the Home spot and sector 0. ChangeSpot
        /// does not reset CurrentSector, so after a spot change it keeps the previous sector until
        /// ChangeSector or Shortcut sets it.
        /// </summary>
        public SpotID CurrentSpot { get; set; } = SpotID.Home;
        public int CurrentSector { get; set; } = 0;

        /// <summary>
        /// ResetSubject replaces these fields, so the interface properties below always return the
        /// current instance. Anything that kept a reference to an earlier instance gets no further
        /// notifications from this manager.
        /// </summary>
        public Observable<SpotID> _onSpotEnter = new();
        public Observable _onSpotExit = new();
        public Observable<int> _onSectorChangeRequest = new();
        public Observable<int> _onSectorChangeEnd = new();

        public IObservable<SpotID> OnSpotEnter => _onSpotEnter;
        public event Action<SpotID> OnEnter;
        public IObservable OnSpotExit => _onSpotExit;
        public IObservable<int> OnSectorChangeRequest => _onSectorChangeRequest;
        public IObservable<int> OnSectorChangeEnd => _onSectorChangeEnd;

        public void Init()
        {
            // Each spot receives its own key before localization and play data are applied to it.
            foreach (var pair in _spots) pair.Value.Init(pair.Key);
            // This call is not awaited, so tooltips may still be loading after Init returns, while
            // play data and the subscription are applied right away.
            ApplyLocalizeData().Forget();
            ApplyPlayData();
            SubscribeObserver();
        }

        public async UniTask ApplyLocalizeData()
        {
            foreach (Spot spot in _spots.Values)
            {        
                // Only grouped spots load a tooltip, one after another, with each load awaited
                // before the next starts.
                if (spot.IsGrouped == false)
                {
                    continue;
                }

                await spot.LoadTooltip();
            }
        }
        public void ApplyPlayData()
        {
            foreach (Spot spot in _spots.Values)
            {
                spot.ApplyPlayData();
            }
        }

        public void ResetSubject()
        {
            // Subscribers attached to the previous instances, including the visual refresh from
            // SubscribeObserver, are not carried over to these new ones.
            _onSpotEnter = new();
            _onSpotExit = new();

            _onSectorChangeRequest = new();
            _onSectorChangeEnd = new();

            RefreshSpotVisual();
        }

        public void SubscribeObserver()
        {
            // MoveSector and Shortcut both end with OnNext on this subject, so the visible spot is
            // re-synced after each sector change. The sector ID passed in is ignored.
            _onSectorChangeEnd.Subscribe((sectorID) =>
            {
                RefreshSpotVisual();
            });
        }

        public int Distance(SpotID spotID, int sectorFrom, int sectorTo)
        {
            int result = _spots[spotID].Distance(sectorFrom, sectorTo);
            return result;
        }

        public Transform GetCharacterSetPoint(SpotID spotID, int sectorID, int setPointID)
        {
            return _spots[spotID].GetCharacterSetPoint(sectorID, setPointID);
        }

        public int GetSpotSectorState(SpotID spotID, int sectorID, int stateID)
        {
            return _spots[spotID].GetSpotSectorState(sectorID, stateID);
        }

        public bool SetSpotSectorState(SpotID spotID, int sectorID, int stateID, int value)
        {
            return _spots[spotID].SetSpotSectorState(sectorID, stateID, value);
        }

        public string Name(SpotID spotID)
        {
            return _spots[spotID].Name;
        }

        public string Name(SpotID spotID, int sectorID)
        {
            return _spots[spotID].GetSectorName(sectorID);
        }

        public bool CanEnter(SpotID spotID)
        {
            return CanEnter(spotID, 0);
        }

        public bool CanEnter(SpotID spotID, int sectorID)
        {
            Spot spot = _spots[spotID];

            // Leaving is checked only when the current spot is Game; from any other spot, the
            // target spot alone decides. The overload without a sector checks sector 0.
            if (CurrentSpot == SpotID.Game && _spots[CurrentSpot].CanExit() == false)
            {
                return false;
            }

            if (spot.CanEnter(sectorID) == false)
            {
                return false;
            }

            return true;
        }

        public string CannotEnterReason(SpotID spotID)
        {
            return CannotEnterReason(spotID, 0);
        }

        public string CannotEnterReason(SpotID spotID, int sectorID)
        {
            Spot spot = _spots[spotID];

            // This runs the same checks as CanEnter in the same order, so an empty string means
            // CanEnter would return true for the same arguments. An exit refusal from Game is
            // reported before the target's own reason.
            if (CurrentSpot == SpotID.Game && _spots[CurrentSpot].CanExit() == false)
            {
                return _spots[CurrentSpot].CannotExitReason();
            }

            if (spot.CanEnter(sectorID) == false)
            {
                return spot.CannotEnterReason(sectorID);
            }

            return string.Empty;
        }

        public bool CanExit(SpotID spotID)
        {
            Spot spot = _spots[spotID];

            return spot.CanExit();
        }

        public string CannotExitReason(SpotID spotID)
        {
            Spot spot = _spots[spotID];

            return spot.CannotExitReason();
        }

        public async void Enter(SpotID spotID)
        {
            if (IsEnteringSpot)
            {
                return;
            }
            if (IsExitingSpot)
            {
                return;
            }

            // A true result means a blocking popup took the request, so nothing changes. The busy
            // flag is set only after this await completes.
            if (await PlayManager.Instance.ProcessBlockPopup())
            {
                return;
            }

            IsEnteringSpot = true;

            // Entering the spot that is already current redirects to Office. For example,
            // Enter(Game) while in Game goes to Office.
            if (CurrentSpot == spotID)
            {
                spotID = SpotID.Office;
            }

            // Hide must run before ChangeSpot so that OnSpotExit reaches the old spot;
            // ShowCurrentSpot then reads the new CurrentSpot.
            HideCurrentSpot();
            ChangeSpot(spotID);
            ShowCurrentSpot();

            IsEnteringSpot = false;

            // Listeners receive the final destination, which is Office after a redirect, not the
            // ID that was requested.
            _onSpotEnter?.OnNext(spotID);
            OnEnter?.Invoke(spotID);
        }

        public async void Exit()
        {
            if (IsEnteringSpot)
            {
                return;
            }
            if (IsExitingSpot)
            {
                return;
            }

            if (await PlayManager.Instance.ProcessBlockPopup())
            {
                return;
            }

            // The flag is set before the Game check, so the early return below has to clear it
            // again.
            IsExitingSpot = true;

            // Exit only leaves Game, and always goes to Office. From any other spot it changes
            // nothing and sends no exit notification.
            if (CurrentSpot != SpotID.Game)
            {
                IsExitingSpot = false;

                return;
            }

            HideCurrentSpot();
            ChangeSpot(SpotID.Office);
            ShowCurrentSpot();

            IsExitingSpot = false;

            _onSpotExit?.OnNext();
        }

        public async UniTask MoveSector(int sectorID)
        {
            // Guards are checked in this order, and each shows its own alert without awaiting it,
            // so only the first failing reason is reported.
            if (PlayManager.Instance.IsBlockClick != BlockClickType.Passable)
            {
                PopupManager.Instance.ShowAlertPopup("Change sector failed",
                    "Reason - Block click").Forget();

                return;
            }
            if (IsEnteringSpot)
            {
                PopupManager.Instance.ShowAlertPopup("Change sector failed",
                    "Reason - Entering spot").Forget();

                return;
            }
            if (IsExitingSpot)
            {
                PopupManager.Instance.ShowAlertPopup("Change sector failed",
                    "Reason - Exiting spot").Forget();

                return;
            }
            if (IsMovingSpotSector)
            {
                PopupManager.Instance.ShowAlertPopup("Change sector failed",
                    "Reason - Moving sector").Forget();

                return;
            }
            if (await PlayManager.Instance.ProcessBlockPopup())
            {
                PopupManager.Instance.ShowAlertPopup("Change sector failed",
                    "Reason - Block popup").Forget();

                return;
            }

            IsMovingSpotSector = true;

            // Same hide, change, show order as Enter, so the old sector's spot exit hook runs
            // before CurrentSector changes.
            HideCurrentSpot();
            ChangeSector(sectorID);
            ShowCurrentSpot();

            IsMovingSpotSector = false;

            // Raised after the flag is cleared, so a subscriber that reacts by starting another
            // move is not refused by the IsMovingSpotSector guard.
            _onSectorChangeEnd?.OnNext(sectorID);
        }

        public async UniTask Shortcut(SpotID spotID, int sectorID)
        {
            if (PlayManager.Instance.IsBlockClick != BlockClickType.Passable)
            {
                PopupManager.Instance.ShowAlertPopup("Shortcut failed",
                    "Reason - Block click").Forget();

                return;
            }

            // IsEnteringSpot stays true through the whole shortcut, including the 500 ms wait, so
            // Enter, Exit and MoveSector return early until it finishes.
            IsEnteringSpot = true;

            // The spot change and its enter notifications happen only when the target differs from
            // the current spot; the sector step below runs either way.
            if (CurrentSpot != spotID)
            {
                HideCurrentSpot();
                ChangeSpot(spotID);
                ShowCurrentSpot();
                _onSpotEnter?.OnNext(spotID);
                OnEnter?.Invoke(spotID);
            }

            await UniTask.Delay(500);

            IsMovingSpotSector = true;
            // These are the same steps as ChangeSector: CurrentSpot now equals spotID, so
            // _spots[spotID] is the current spot.
            HideCurrentSpot();
            Spot currentSpot = _spots[spotID];
            CurrentSector = sectorID;
            currentSpot.CurrentSector = sectorID;
            ShowCurrentSpot();
            IsMovingSpotSector = false;
            _onSectorChangeEnd?.OnNext(sectorID);

            IsEnteringSpot = false;
        }

        public void ShowCurrentSpot()
        {
            Spot currentSpot = _spots[CurrentSpot];
            currentSpot.OnSpotEnter();
        }

        public void HideCurrentSpot()
        {
            Spot currentSpot = _spots[CurrentSpot];
            currentSpot.OnSpotExit();
        }

        /// <summary>
        /// Only the ID changes here. Enter, Exit and Shortcut wrap this call in HideCurrentSpot and
        /// ShowCurrentSpot so the spot exit and enter hooks run.
        /// </summary>
        public void ChangeSpot(SpotID spotID)
        {
            CurrentSpot = spotID;
        }

        public void ChangeSector(int sectorID)
        {
            // Keeps the manager's CurrentSector and the current spot's own CurrentSector equal.
            CurrentSector = sectorID;
            Spot currentSpot = _spots[CurrentSpot];
            currentSpot.CurrentSector = sectorID;
        }

        public void SetMission(SpotID spotID, int sectorID, MissionID missionID)
        {
            Spot spot = _spots[spotID];
            spot.SetMission(missionID);
        }

        public void UnsetMission(SpotID spotID, int sectorID, MissionID missionID)
        {
            Spot spot = _spots[spotID];
            spot.UnsetMission(missionID);
        }

        public void SetEvent(SpotID spotID, int sectorID, EventID eventID)
        {
            Spot spot = _spots[spotID];
            spot.SetEvent(eventID);
        }

        public void UnsetEvent(SpotID spotID, int sectorID, EventID eventID)
        {
            Spot spot = _spots[spotID];
            spot.UnsetEvent(eventID);
        }

        public void RefreshTimely()
        {
            // Forwarded to every spot, whether or not it is current; RefreshDaily does the same.
            foreach (Spot spot in _spots.Values)
            {
                spot.RefreshTimely();
            }
        }

        public void RefreshDaily()
        {
            foreach (Spot spot in _spots.Values)
            {
                spot.RefreshDaily();
            }
        }

        public void RefreshSpotVisual()
        {
            foreach (Spot spot in _spots.Values)
            {
                // Turning every spot off first and then the current one on leaves only the current
                // spot's visuals active, even when CurrentSpot did not change.
                spot.SetSpotVisualActive(false);
            }

            _spots[CurrentSpot].SetSpotVisualActive(true);
        }
    }
}
