/*
 * The home spot is a set of rooms stored in _rooms and keyed by RoomID. The base Spot API passes
 * integer sector IDs, which are cast to RoomID and looked up there. Every lookup has a fallback
 * for an absent room: null, false, 0 or a fixed string. PrevRoom and CurrentRoom are the shared
 * state. ApplyPlayData chooses CurrentRoom from whichever room is active, and Enter uses both
 * values to queue player movement and focus the camera. MoveSector hides the previous sector and
 * then calls the target room's Enter with the room being left.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene.Home
{
    public partial class Home : Spot, ILocalizable, ISubscriber, IHaveExitCondition, ITimelyRefresh
    {
        /// <summary>
        /// Refreshed from ApplyPlayData and RefreshTimely.
        /// </summary>
        [SerializeField] public HomeMiniMap _miniMap;

        /// <summary>
        /// The keys double as the integer sector IDs used by every override below.
        /// </summary>
        [SerializeField] public SerializedDictionary<RoomID, HomeRoom> _rooms;

        /// <summary>
        /// Reset and faded in by the methods in Home.Sequence.cs.
        /// </summary>
        [Space]
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;

        /// <summary>
        /// Holds the tween built by BurningSequence so the next build can kill it first.
        /// </summary>
        public Sequence _sequence;

        /// <summary>
        /// Each entry gets RefreshTimely after the minimap is updated.
        /// </summary>
        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        /// <summary>
        /// When _prevRoom is None, Enter skips the movement presets.
        /// </summary>
        public RoomID _prevRoom = RoomID.None, _currentRoom = RoomID.None;
        public RoomID PrevRoom
        {
            get => _prevRoom;
            set => _prevRoom = value;
        }
        public RoomID CurrentRoom
        {
            get => _currentRoom;
            set => _currentRoom = value;
        }

        /// <summary>
        /// Rebuilt on every read. The outer key is the room's RoomID as an int, and the value is
        /// that room's own set-point map.
        /// </summary>
        public override IReadOnlyDictionary<int, IReadOnlyDictionary<int, Transform>> SetPoints => _rooms.ToDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value.SetPoints);

        public override bool IsCanExitToMapSpot => true;

        public override string Name => "집";

        public override void Init(SpotID spotID)
        {
            // The base initialization runs before ApplyPlayData.
            base.Init(spotID);

            ApplyPlayData();
            SubscribeObserver();
        }

        public async UniTask ApplyLocalizeData()
        {

        }

        public override void ApplyPlayData()
        {
            // Picks the first room that is active in the hierarchy. If several are active,
            // dictionary order decides which one wins.
            KeyValuePair<RoomID, HomeRoom> keyValuePair = _rooms.FirstOrDefault(keyValuePair => keyValuePair.Value.gameObject.activeInHierarchy);

            // When the chosen key is None, CurrentRoom and the active states of the rooms are left
            // unchanged.
            if (keyValuePair.Key != RoomID.None)
            {
                CurrentRoom = keyValuePair.Key;

                // Leaves only the chosen room active. If rooms A and B are both active and A comes
                // first, A becomes current and B is deactivated.
                foreach (KeyValuePair<RoomID, HomeRoom> anotherRoom in _rooms)
                {
                    if (anotherRoom.Value.gameObject.activeInHierarchy && (anotherRoom.Key != keyValuePair.Key))
                    {
                        anotherRoom.Value.gameObject.SetActive(false);
                    }
                }
            }

            // Runs whether or not an active room was found.
            _miniMap.UpdateMiniMap();
        }

        public void SubscribeObserver()
        {
        }

        /// <summary>
        /// Every pair of rooms is treated as zero apart.
        /// </summary>
        public override int Distance(int from, int to)
        {
            return 0;
        }

        public override string GetSectorName(int sectorID)
        {
            RoomID roomID = (RoomID)sectorID;

            if (_rooms.TryGetValue(roomID, out HomeRoom room))
            {
                return room.Name;
            }

            // An unknown ID yields the name of RoomID.None rather than null.
            return RoomID.None.ToString();
        }

        public override bool CanMoveSector(int sectorID)
        {
            RoomID roomID = (RoomID)sectorID;

            if (_rooms.TryGetValue(roomID, out HomeRoom room))
            {
                return room.CanMove();
            }

            // A room that is not in _rooms can never be moved to.
            return false;
        }

        public override string CannotMoveSectorReason(int sectorID)
        {
            RoomID roomID = (RoomID)sectorID;

            if (_rooms.TryGetValue(roomID, out HomeRoom room))
            {
                return room.CannotMoveReason();
            }

            return "집 이동 불가능";
        }

        /// <summary>
        /// Returns null when the room is absent, so callers must handle a missing point.
        /// </summary>
        public override Transform GetCharacterSetPoint(int sectorID, int setPointID)
        {
            RoomID roomID = (RoomID)sectorID;

            if (_rooms.TryGetValue(roomID, out HomeRoom room))
            {
                return room.GetCharacterSetPoint((SetPointID)setPointID);
            }

            return null;
        }

        /// <summary>
        /// Leaving SecondFloor always faces left. Otherwise, entering SecondFloor faces right. Any
        /// other move faces right when going from a lower RoomID to a higher one and left
        /// otherwise, including when both are equal.
        /// </summary>
        public Vector2 GetMoveDirection(RoomID from, RoomID to)
        {
            if (from == RoomID.SecondFloor)
            {
                return Vector2.left;
            }
            if (to == RoomID.SecondFloor)
            {
                return Vector2.right;
            }
            return Vector2.right * (from < to ? 1 : -1);
        }

        public override int GetSectorState(int sectorID, int stateID)
        {
            RoomID roomID = (RoomID)sectorID;

            if (_rooms.TryGetValue(roomID, out HomeRoom room))
            {
                // Unknown rooms report state 0.
                return room.GetState((SectorStateID)stateID);
            }

            return 0;
        }

        public override bool SetSectorState(int sectorID, int stateID, int value)
        {
            RoomID roomID = (RoomID)sectorID;

            if (_rooms.TryGetValue(roomID, out HomeRoom room))
            {
                return room.SetState((SectorStateID)stateID, value);
            }

            return false;
        }

        public bool CanExit()
        {
            return true;
        }

        public string CannotExitReason()
        {
            return "집 퇴장 불가능";
        }

        /// <summary>
        /// CurrentRoom must be a key of _rooms, because the indexer throws otherwise.
        /// </summary>
        public async override UniTask<bool> Enter()
        {
            gameObject.SetActive(true);

            if (_prevRoom != RoomID.None)
            {
                var moveDirection = GetMoveDirection(_prevRoom, _currentRoom);
                // One preset is queued per move point, in list order, all using the same
                // direction.
                for (int i = 0; i < _rooms[CurrentRoom]._movePoints.Count; i++)
                {
                    EntityManager.PlayerController.SetMovePreset(_rooms[CurrentRoom]._movePoints[i].transform.position, moveDirection);
                }
            }

            // Forget lets Enter return without waiting for the camera, which moves to the room's
            // point at size 7.
            SceneCameraManager.MoveFocusPoint(_rooms[CurrentRoom]._cameraPoint, cameraSize: 7).Forget();

            return true;
        }

        public override async UniTask<bool> Exit()
        {
            // Only the current sector is hidden; no other sector is shown.
            await HideCurrentSector();

            return true;
        }

        /// <summary>
        /// <see cref="MoveSector(int)"/>을 통해 호출하는건 비효율적. 집에서는 아직 해당 호출이 필요하지 않습니다.
        /// </summary>
        public override void Show()
        {
        }

        /// <summary>
        /// <see cref="MoveSector(int)"/>을 통해 호출하는건 비효율적. 집에서는 아직 해당 호출이 필요하지 않습니다.
        /// </summary>
        public override void Hide()
        {
        }

        /// <summary>
        /// roomID must be in _rooms, because the indexer throws otherwise. Failures are logged, not
        /// thrown.
        /// </summary>
        public async override UniTask MoveSector(int sectorID)
        {
            RoomID roomID = (RoomID)sectorID;

            RoomID prev = CurrentRoom; // 호출 시 CurrentRoom 값이 변경될 수 있으니 미리 변수에 저장
            if (await HidePrevSector() == false)
            {
                Debug.LogError($"[Home] {prev}->{roomID} :: Failed to hide prev sector");
                return;
            }

            // The target room receives the room being left so it can orient its entry.
            if (await _rooms[roomID].Enter(prev) == false)
            {
                Debug.LogError($"[Home] {prev}->{roomID} :: Failed to show rooms");
                return;
            }
        }

        /// <summary>
        /// Only records the room; nothing is shown or hidden.
        /// </summary>
        public override void SetCurrentSector(int sectorID)
        {
            CurrentRoom = (RoomID)sectorID;
        }

        /// <summary>
        /// Builds at most one button, pointing to the first room in dictionary order that is not
        /// current. The MoveSector it calls is not awaited.
        /// </summary>
        public List<ButtonUIData> GetSectorUIDatas()
        {
            List<ButtonUIData> buttonUIDatas = new();
            KeyValuePair<RoomID, HomeRoom> anotherRoom = _rooms.FirstOrDefault(keyValuePair => keyValuePair.Key != CurrentRoom);
            // When that room's key is None, the list is returned empty.
            if (anotherRoom.Key != RoomID.None)
            {
                buttonUIDatas.Add(new(anotherRoom.Value._arrowUIText, () => MoveSector((int)anotherRoom.Key), false));
            }
            return buttonUIDatas;
        }

        public void RefreshTimely()
        {
            // The minimap updates first, then each registered refresher runs.
            _miniMap.UpdateMiniMap();

            foreach (ITimelyRefresh timelyRefresh in TimelyRefreshes)
            {
                timelyRefresh.RefreshTimely();
            }
        }
    }
}
