/*
 * Runs a spot made of several rooms, each holding sectors. It tracks the current and previous
 * room, shows or hides rooms, and animates the move between rooms with DOTween sequences. Init
 * picks the starting room from move-point memo redirections and places the lead character. It also
 * gathers the scene's ITimelyRefresh objects so localization can be forwarded to them. Init sets
 * CurrentRoom, which Enter, MoveSector, Show and Hide then read.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.MioHome
{
    public partial class MioHome : Spot, ITimelyRefresh, ILocalizable
    {
        /// <summary>
        /// Rooms keyed by RoomID. SetPoints and GetMoveDirection read from this map, and the key is
        /// cast to int wherever the base Spot API expects sector numbers.
        /// </summary>
        [SerializeField] public SerializedDictionary<RoomID, MioHomeRoom> _rooms;

        [Space]
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;

        #region 애니메이션 관련
        public Sequence _sequence;
        #endregion
        
        public RoomID PrevRoom { get; set; }
        public RoomID CurrentRoom { get; set; }
        
        /// <summary>
        /// Filled in Init with every ITimelyRefresh MonoBehaviour in the scene, inactive ones
        /// included, except other Spots.
        /// </summary>
        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        /// <summary>
        /// Builds a new dictionary on each access, mapping each room id cast to int to that room's
        /// set points.
        /// </summary>
        public override IReadOnlyDictionary<int, IReadOnlyDictionary<int, Transform>> SetPoints => _rooms.ToDictionary(keyValuePair => (int) keyValuePair.Key, keyValuePair => keyValuePair.Value.SetPoints);

        public override string Name => Localize.GetId("COMMON-미오의 집");

        public override void Init(SpotID spotID)
        {
            base.Init(spotID);

            _fadeRenderers.ForEach(renderer => renderer.color = BackgroundColor);

            // Pairs each room with its move points and keeps those that have a memo. It expands
            // the memo redirections and keeps MainSector entries with a non-zero target. It then
            // matches the target to the room whose RoomID value equals it. The result is the
            // owning room plus the MovePoint on the target room's set point 10. For example, room
            // A redirecting MainSector to 2 gives (A, MovePoint of room 2). Last() throws if
            // nothing matches, and the indexer throws if set point 10 is absent.
            var (anotherRoom, movePoint) = _rooms.SelectMany(keyValuePair => keyValuePair.Value.MovePoints, 
                            (keyValuePair, pair) => new KeyValuePair<KeyValuePair<RoomID, MioHomeRoom>, KeyValuePair<MoveDirection, MovePoint>>(keyValuePair, pair))
                        .Where(somethings => somethings.Value.Value._memo != null).SelectMany(somethings => somethings.Value.Value._memo._sectorRedirections, (somethings, pair) => new KeyValuePair<KeyValuePair<RoomID, MioHomeRoom>, KeyValuePair<MoveDirection, int>>(somethings.Key, pair))
                        .Where(somethings => somethings.Value.Key is MoveDirection.MainSector && somethings.Value.Value != 0)
                        .SelectMany(somethings => _rooms, (somethings, pair) => new KeyValuePair<KeyValuePair<KeyValuePair<RoomID, MioHomeRoom>, KeyValuePair<MoveDirection, int>>, KeyValuePair<RoomID, MioHomeRoom>>(somethings, pair))
                        .Where(somethings => (int) somethings.Value.Key == somethings.Key.Value.Value)
                        .Select(somethings => new KeyValuePair<KeyValuePair<RoomID, MioHomeRoom>, MovePoint>(somethings.Key.Key, somethings.Value.Value.SetPoints[10].GetComponent<MovePoint>()))
                        .Last();

            SetRoomAble(anotherRoom, false);
            // Both fields start on the same room, so a later MoveSector sees no stale previous
            // room.
            PrevRoom = CurrentRoom = anotherRoom.Key;

            _leadBehaviorKit.Transform.position = movePoint.transform.position;
            
            // The search includes inactive objects, so objects disabled at Init are still
            // collected.
            FindObjectsByType<MonoBehaviour>(FindObjectsInactive.Include, FindObjectsSortMode.None).OfType<ITimelyRefresh>().ForEach(timelyRefresh =>
            {
                if (timelyRefresh is not Spot)
                    TimelyRefreshes.Add(timelyRefresh);
            });
        }
        /// <summary>
        /// Each call is started with Forget and not awaited, so this returns before any localizable
        /// finishes.
        /// </summary>
        public async UniTask ApplyLocalizeData()
        {
            TimelyRefreshes.Where(timelyRefresh => timelyRefresh is ILocalizable).Cast<ILocalizable>().ForEach(localizable => localizable.ApplyLocalizeData().Forget());
        }
        public override void ApplyPlayData()
        {
            base.ApplyPlayData();
            
            // Rooms whose state is Inactive go to the single-argument SetRoomAble.
            _rooms.Where(keyValuePair => keyValuePair.Value.State == SectorState.Inactive).Select(keyValuePair =>  keyValuePair.Key).ForEach(SetRoomAble);
        }

        /// <summary>
        /// Measured only inside the Obmelia room, whichever room is current. It returns 0 if that
        /// room is missing or either id is not one of its sectors.
        /// </summary>
        public override int Distance(int from, int to) => _rooms.TryGetValue(RoomID.Obmelia, out var obmelia) && 
                                                          obmelia.TryGetSector((SectorID) from, out var sector1) &&
                                                          obmelia.TryGetSector((SectorID) to, out var sector2) ?
                                                              obmelia.Distance((SectorID) from, (SectorID) to) : 0;
        
        /// <summary>
        /// Returns null when the current room is not in the map or lacks the sector.
        /// </summary>
        public override string GetSectorName(int sectorID) =>  _rooms.TryGetValue(CurrentRoom, out var mioHomeRoom) && 
                                                               mioHomeRoom.TryGetSector((SectorID) sectorID, out var findSector) ?
                                                                   findSector.Name : null;

        /// <summary>
        /// Returns null if the room, the sector or the set point id is missing.
        /// </summary>
        public override Transform GetCharacterSetPoint(int sectorID, int setPointID) => 
            _rooms.TryGetValue(CurrentRoom, out var findValue) && 
            findValue.TryGetSector((SectorID) sectorID, out var findSector) ?
                findSector.SetPoints.TryGetValue(setPointID, out var findTransf) ? findTransf : null : null;

        /// <summary>
        /// Obmelia and Kitchen use fixed unit vectors. Any other pair uses the local position of
        /// from minus that of to, with a missing room counting as zero. For example, from at (0,0)
        /// and to at (10,0) give (-10,0).
        /// </summary>
        public Vector2 GetMoveDirection(RoomID from, RoomID to)
        {
            return to switch
            {
                RoomID.Obmelia when from is RoomID.Kitchen => Vector2.left, 
                RoomID.Kitchen when from is RoomID.Obmelia => Vector2.right,  

                _ => (_rooms.TryGetValue(from, out var sector1) ? (Vector2) sector1.transform.localPosition : Vector2.zero) - 
                (_rooms.TryGetValue(to, out var sector2) ? (Vector2) sector2.transform.localPosition : Vector2.zero),
            };
        }
        
        public override async UniTask<bool> Enter()
        {
            if (!await base.Enter()) return false;

            // 0 is the enum default and is read as no room chosen yet.
            if (CurrentRoom is 0)
                PrevRoom = CurrentRoom = RoomID.Obmelia;

            SetRoomAble(CurrentRoom, true);
            
            return true;
        }
        public override async UniTask<bool> Exit()
        {
            if (!await base.Exit()) return false;
            
            return true;
        }

        public override void Show()
        {
            SetRoomAble(CurrentRoom, true);
            // SetUpdate(true) plus Complete jumps the shared sequence to its end, ignoring time
            // scale. _sequence must already be assigned.
            _sequence.SetUpdate(true).Complete();
        }
        public override void Hide()
        {
            SetRoomAble(CurrentRoom, false);
            _sequence.SetUpdate(true).Complete();
        }
        
        public override async UniTask MoveSector(int sectorID)
        {
            // PrevRoom must be saved before CurrentRoom is replaced, because GetMoveDirection and
            // the tweens below read both. First throws if no lead entry has this sector.
            PrevRoom = CurrentRoom;
            MovePlayerSector(sectorID);
            CurrentRoom = LeadDatas.First(leadPair => leadPair.Value.Sector == sectorID).Key;
            var moveDirection = GetMoveDirection(PrevRoom, CurrentRoom);

            // Two sequences run in parallel. The first slides the indicator and the outgoing room
            // over 7 seconds and snaps the incoming room to an offset, then slides it back. It
            // then disables the previous room, hands the lead to the new room and enables it. The
            // second resets the indicator, swaps room-name labels after 3.5 seconds, fades out
            // move points, waits 4 seconds, shifts them and fades them back in. Awaiting the
            // result waits for all of it.
            await DOTween.Sequence()
            .Join(DOTween.Sequence()
                    .Join(_player.DefaultIndicator.transform.DOMove(_player.DefaultIndicator.transform.position + (Vector3)moveDirection, 7f))
                    .Join(_rooms[PrevRoom].transform.DOMove(_rooms[PrevRoom].transform.localPosition - (Vector3)moveDirection, 7f)
                        .OnComplete(() => SetRoomAble(PrevRoom, false)))
                    .Join(_rooms[CurrentRoom].transform.DOLocalMove(_rooms[CurrentRoom].transform.localPosition - (Vector3)moveDirection, 0))
                    .Join(_rooms[CurrentRoom].transform.DOMove(_rooms[CurrentRoom].transform.localPosition, 7f)
                        .OnComplete(() => _leadBehaviorKit.MoveSector(_rooms.First(keyValuePair => keyValuePair.Key == CurrentRoom && keyValuePair.Value.TryGetSector((SectorID) sectorID, out _)).Value))
                    ).OnComplete(() => SetRoomAble(CurrentRoom))
            )
            .Join(DOTween.Sequence()
                .Join(_player.DefaultIndicator.transform.DOLocalMove(Vector3.zero, 
                    Singleton<Global.Config.Config>.Instance.ChangeMovePointDuration))
                .Append(DOVirtual.DelayedCall(3.5f, () => {
                    _rooms[PrevRoom].SetRoomName(false);
                    _rooms[CurrentRoom].SetRoomName(true);
                }))
                .Append(GetNormalSectorMovePoints()
                    .Aggregate(DOTween.Sequence(), (sequence, movePoint) =>
                    {
                        // Move points are made non-interactable before fading so they cannot be
                        // used during the move.
                        movePoint.IsInteractable = false;
                        movePoint._show = false;
                        return sequence.Join(movePoint.Fade(false));
                    }))
                .AppendInterval(4f)
                .AppendCallback(() => GetNormalSectorMovePoints()
                    .ForEach(movePoint =>
                    {
                        // Points are shifted by the same direction while hidden, so they reappear
                        // already in place.
                        movePoint.transform.localPosition += (Vector3) moveDirection;
                        movePoint._show = true;
                        movePoint.IsInteractable = true;
                    }))
                .Append(GetNormalSectorMovePoints()
                    .Aggregate(DOTween.Sequence(), (sequence, movePoint) => sequence.Join(movePoint.Fade(true))))
            ).SetUpdate(true)
        .Play();
        }
        
        public override void SetCurrentSector(int sectorID)
        {

            // The room is set to Kitchen for any sectorID. SpotID.MioHome is passed as the sector
            // id and sectorID as the set point id.
            PrevRoom = CurrentRoom = RoomID.Kitchen;
            _leadBehaviorKit.MovePoint = GetCharacterSetPoint((int) SpotID.MioHome, sectorID);
        }
        
        /// <summary>
        /// One button per LeadDatas entry, using the key cast to int as the id.
        /// </summary>
        public List<ButtonUIData> GetSectorUIDatas() => LeadDatas.Select(keyValuePair =>
            new ButtonUIData((int) keyValuePair.Key, keyValuePair.Value.Sector, keyValuePair.Value.SectorName)).ToList();

        public void RefreshTimely()
        {
            RefreshFadeRenderers();
        }
        
        public void RefreshFadeRenderers()
        {
            _fadeRenderers.ForEach(renderer => renderer.color = BackgroundColor);
        }
        
        /// <summary>
        /// Only wraps the current room's enter sequence; the caller plays it.
        /// </summary>
        public Sequence CreateShowSequence()
        {
            var sequence = DOTween.Sequence();
            sequence.Join(
                _rooms[CurrentRoom].CreateEnterSequence()
            );
            
            return sequence;
        }
        public Sequence CreateHideSequence()
        {
            var sequence = DOTween.Sequence();
            sequence.Join(
                _rooms[CurrentRoom].CreateExitSequence()
            );
            
            return sequence;
        }
        
        public void ShowCurrentRoom()
        {
            SetRoomAble(CurrentRoom, true);
        }
        public void HideCurrentRoom()
        {
            SetRoomAble(CurrentRoom, false);
        }
        
        /// <summary>
        /// True only when the room has a memo and at least one redirection targets 0.
        /// </summary>
        public bool HasEmptyRedirection(KeyValuePair<RoomID, MioHomeRoom> keyValuePair) =>
            keyValuePair.Value._memo != null && keyValuePair.Value._memo._sectorRedirections.Values.Contains(0);
    }
}
