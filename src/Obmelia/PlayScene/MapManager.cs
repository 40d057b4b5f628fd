/*
 * Tracks the player's current map and moves between maps, with a transition panel, entry checks
 * and map-popup handling. CurrentMap is stored in PlayData, so it is saved and loaded together
 * with the other play data. ApplyLocalizeData and ApplyPlayData walk every map, spot and
 * interactable to set display names and restore saved work state. Enter runs the entry checks,
 * plays the transition and then calls ChangeMap, which exits the old map, enters the new one and
 * publishes OnMapEnter. Exit sends the player back to BrightField from the Aquarium and to Home
 * from anywhere else.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public partial class MapManager : OdinSingleton<MapManager>, IInitializable, ITimelyRefresh
    {
        [SerializeField]
        public Dictionary<MapID, Map> _concreteMaps;
        public Observable<MapID> _onMapEnter;

        public MapID CurrentMap
        {
            get => PlayData.I.CurrentMap;
            set => PlayData.I.CurrentMap = value;
        }
        public IObservable<MapID> OnMapEnter => _onMapEnter;

        public void Init()
        {
            _onMapEnter = new Observable<MapID>();
        }

        public void ApplyLocalizeData()
        {
            foreach (var kp in _concreteMaps)
            {
                foreach (var spot in kp.Value._spots)
                {
                    foreach (var interactable in spot.Value._concreteInteractableObjects)
                    {
                        if (interactable.Value is InteractObject obj)
                        {
                            // Localize.
                            if (spot.Value is WorkMapSpot work)
                            {
                                obj.ObjectName = work.ObjectNameKey.FetchWorkSpotTranslation();
                            }
                            else
                            {
                                obj.ObjectName = obj.ObjectNameKey.FetchMapSpotTranslation();
                            }
                        }
                    }
                }
            }
        }

        public void ApplyPlayData()
        {
            foreach (var kp in _concreteMaps)
            {
                foreach (var spot in kp.Value._spots)
                {
                    foreach (var interactable in spot.Value._concreteInteractableObjects)
                    {
                        // Saved entries are matched on map, spot and interactable ID together;
                        // List.Find returns the first match, or null if there is none.
                        var data = PlayData.I.SpotInteractableData
                            .Find(d => d.MapID == spot.Value.MapID && d.SpotID == spot.Value.SpotID && d.InteractableID == interactable.Value.InteractableID);

                        // If exist, apply playData.
                        if (data != null)
                        {
                            interactable.Value.WorkID = data._workID;
                            interactable.Value.WorkState = data._workState;
                            // WhenReplace runs after both WorkID and WorkState are set, so it sees
                            // the restored pair. Interactables with no saved entry keep their
                            // current values.
                            interactable.Value.WhenReplace();
                        }
                    }
                }
            }
        }

        public void ResetSubject()
        {
            foreach(var kp in _concreteMaps)
            {
                kp.Value.ResetSubject();
            }
        }

        public bool CanEnter(MapID mapID)
        {
            // Aquarium needs at least one AquariumKey, HowlingWell needs the pillar obstacle to be
            // Active, and HowlingCave needs the pillar secret passage to be DeActive. Every other
            // map is always enterable.
            if(mapID == MapID.Aquarium)
            {
                return ItemManager.I._concreteItems[ItemID.AquariumKey].HaveCount > 0;
            }
            else if(mapID == MapID.HowlingWell)
            {
                return PlayData.I.SpotInteractableState(MapID.MineralCave, SpotID.MineralCave_CoveredObstacle,ObstacleID.PillarObstacle) == InteractableState.Active;
            }
            else if(mapID == MapID.HowlingCave)
            {
                return PlayData.I.SpotInteractableState(MapID.MineralCave, SpotID.MineralCave_Well_SecretPassages, SecretPassageID.Pillar) == InteractableState.DeActive;
            }

            return true;
        }

        public string CannotEnterReason(MapID mapID)
        {
            // Returns a message for the same three maps that CanEnter restricts, and an empty
            // string for any other map.
            return mapID switch
            {
                MapID.Aquarium => TermID.HowToGetAquariumKey.FetchWorkSpotTranslation(),
                MapID.HowlingWell => TermID.Comment_BlockedHowlingWell.FetchWorkSpotTranslation(),
                MapID.HowlingCave => TermID.Comment_OpenHowlingCave.FetchWorkSpotTranslation(),
                _ => ""
            };
        }

        public async void Enter(MapID mapID)
        {
            if (!CanEnter(mapID))
            {
                // A refused entry only shows the reason in a cookie popup; no movement lock is set
                // and no transition runs.
                CookiePopup cookie = PopupManager.I.OpenPopup(IntegratedDefine.PopupPath.CookiePopup)
                .GetComponent<CookiePopup>();

                cookie.CookieTalk(CannotEnterReason(mapID));

                return;
            }

            UIManager.I.Play.GoHome.Deactivate();

            MapManager.I.PlayMapImage();

            UIManager.I.Play.ChangeMap.ResetLineStopper();

            // Movement is locked for the transition; Enter does not release it, while Exit and the
            // early returns in ShowMap do.
            StopMoveManager.I.StopMove = true;

            UIManager.I.Play.ChangeMap.ApplyMapInfo(mapID);

            // The callback plays the change-map animation inside the image panel; the map itself
            // changes only after the panel's task completes.
            var isWaiting = await PanelManager.I.ActiveImagePanel(() =>
            {
                UIManager.I.Play.ChangeMap.PlayChangeMap();
            },TimeID.MapEnter);
            
            PopupManager.I.ClosePopup();

            ChangeMap(mapID);
        }

        public void ChangeMap(MapID mapID)
        {
            // Re-entering the current map does nothing, so Exit and Enter are not called and
            // OnMapEnter is not published.
            if (CurrentMap == mapID)
            {
                return; 
            }

            _concreteMaps.TryGetValue(CurrentMap, out Map current);
            _concreteMaps.TryGetValue(mapID, out Map enter);

            // An unregistered target is ignored and CurrentMap stays the same. A missing current
            // map is allowed, and then only Enter runs.
            if (enter != null)
            {
                // CurrentMap is updated before Exit and Enter run, so both already see the new
                // map.
                CurrentMap = mapID;
                current?.Exit();
                enter.Enter();
                _onMapEnter.Publish(mapID);
            }
        }

        public async void Exit()
        {
            // The map info shown during the transition is chosen from CurrentMap before the
            // change: Aquarium when leaving the Aquarium, otherwise BrightField.
            if (CurrentMap == MapID.Aquarium)
            {
                UIManager.I.Play.ChangeMap.ApplyMapInfo(MapID.Aquarium);
            }
            else
            {
                UIManager.I.Play.ChangeMap.ApplyMapInfo(MapID.BrightField);
            }

            MapManager.I.PlayMapImage();

            UIManager.I.Play.ChangeMap.ResetLineStopper();

            var isWaiting = await PanelManager.I.ActiveImagePanel(() =>
            {
                UIManager.I.Play.ChangeMap.PlayChangeMap();
            }, TimeID.MapEnter);

            // CurrentMap is checked again after the await, still before ChangeMap, so the
            // destination follows the map at that moment.
            if (CurrentMap == MapID.Aquarium)
            {
                // Sea -> BrightField
                ChangeMap(MapID.BrightField);
            }
            else
            {
                // ... -> Home
                ChangeMap(MapID.Home);
            }

            StopMoveManager.I.StopMove = false;

        }

        public void SetAlarm(MapID mapID, SpotID spotID, bool isActive)
        {
            // Both indexers throw KeyNotFoundException for an unknown map or spot.
            _concreteMaps[mapID]._spots[spotID].SetActive(isActive);
        }

        public async void ShowMap()
        {
            StopMoveManager.I.StopMove = true;

            var isWaiting = await PanelManager.I.ActiveYesNo();
            // A true answer cancels opening the map and releases the movement lock that was set
            // above.
            if (isWaiting)
            {
                StopMoveManager.I.StopMove = false;

                return;
            }
            // 야간모드일때는 맵을 펼칠 수 없습니다.
            if (IntegratedGameInfo.I.TimeState is IntegratedGameInfo.TimeStateType.Night or IntegratedGameInfo.TimeStateType.LateNight)
            {
                StopMoveManager.I.StopMove = false;

                UIManager.I.Play.AlarmPanel.PlayAlarmPanel(TermID.Comment_CantOpenMap.FetchUI(),Color.white);

                return;
            }

            // The movement lock stays set while the map popup is open.
            PopupManager.I.OpenPopup(IntegratedDefine.PopupPath.MapPopup);
        }

        public void HideMap()
        {
            // CheckMultiPopup runs before the popup is closed, and ClosePopup is called with
            // false.
            PopupManager.I.CheckMultiPopup();
            PopupManager.I.ClosePopup(false);
        }

        public void RefreshTimely()
        {
            foreach(var kp in _concreteMaps)
            {
                // Forwards the timely refresh to every registered map.
                kp.Value.RefreshTimely();
            }
        }
    }
}
