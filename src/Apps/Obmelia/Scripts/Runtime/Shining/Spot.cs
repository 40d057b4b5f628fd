using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene
{
    /// <summary>
    /// 장소 정보입니다.
    /// </summary>
    public abstract partial class Spot : MonoBehaviour, IInitializable<SpotID>, IEnterable
    {
        #region Properties

        /// <summary>
        /// Only the four times checked in BGM are read; a time with no entry here yields no
        /// background music.
        /// </summary>
        [SerializeField]
        public SerializedDictionary<TimeID, AudioClip> _bgms;
        [SerializeField]
        public SerializedDictionary<TimeID, AudioClip> _ambiences;
        
        public SpotID _spotID;

        /// <summary>
        /// 장소 이름입니다.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// 상세 장소 정보입니다.
        /// </summary>
        public SpotID SpotID
        {
            get => _spotID;
            set => _spotID = value;
        }

        /// <summary>
        /// 장소 DTO입니다.
        /// </summary>
        public SpotDTO SpotDTO => MCore.Obmelia.TableDB.GetSpotDTO(_spotID.SpotName);

        /// <summary>
        /// 배경음악입니다.
        /// </summary>
        public virtual AudioClip BGM
        {
            get
            {
                var currentTime = TridentIns.Instance.ObmeliaStateMachine.TimeState.GetCurrentData().Time;
                // Each branch needs both a stored clip and a matching current time, so at most one
                // branch can succeed and their order does not matter.
                if (_bgms.TryGetValue(TimeID.Morning, out var clip) && currentTime == TimeID.Morning)
                    return clip;
                else if (_bgms.TryGetValue(TimeID.Noon, out clip) && currentTime == TimeID.Noon)
                    return clip;
                else if (_bgms.TryGetValue(TimeID.Evening, out clip) && currentTime == TimeID.Evening)
                    return clip;
                else if (_bgms.TryGetValue(TimeID.Night, out clip) && currentTime == TimeID.Night)
                    return clip;

                // Null is returned when there is no clip for the current time, or when the current
                // time is none of the four.
                return null;
            }
        }

        /// <summary>
        /// 앰비언스입니다.
        /// </summary>
        public virtual AudioClip Ambience
        {
            get
            {
                var currentTime = TridentIns.Instance.ObmeliaStateMachine.TimeState.GetCurrentData().Time;
                // Ambience follows the same rule as BGM: a clip is returned only if one is stored
                // for the current time, otherwise null.
                if (_ambiences.TryGetValue(TimeID.Morning, out var clip) && currentTime == TimeID.Morning)
                    return clip;
                else if (_ambiences.TryGetValue(TimeID.Noon, out clip) && currentTime == TimeID.Noon)
                    return clip;
                else if (_ambiences.TryGetValue(TimeID.Evening, out clip) && currentTime == TimeID.Evening)
                    return clip;
                else if (_ambiences.TryGetValue(TimeID.Night, out clip) && currentTime == TimeID.Night)
                    return clip;

                return null;
            }
        }
        
        /// <summary>
        /// 대지도로 돌아갈 수 있는지 확인합니다.
        /// </summary>
        public virtual bool IsCanExitToMapSpot => true;

        /// <summary>
        /// 설정 점입니다.
        /// </summary>
        public abstract IReadOnlyDictionary<int, IReadOnlyDictionary<int, Transform>> SetPoints { get; }

        #endregion // Properties

        #region Methods

        #region Initialize

        /// <inheritdoc cref="IInitializable{T}.Init"/>
        public virtual void Init(SpotID spotID)
        {
            // The ID must be assigned first because ApplyPlayData reads _spotID.SpotName.
            _spotID = spotID;

            MCore.WarmupUnityObject(this);

            // Play data is applied only after the warmup call has run on this object.
            ApplyPlayData();
        }

        /// <summary>
        /// 게임 플레이 데이터를 적용합니다.
        /// </summary>
        public virtual void ApplyPlayData()
        {
            // Without saved play data for this spot, the method returns before the sound changes
            // below, so BGM and pitch stay as they were.
            if (TridentIns.Instance.WaxingPlayModel.TryGetSpotData(_spotID.SpotName, out var spotData) == false)
                return;

            if (TridentIns.Instance.EntrustCore.SpotFromName(_spotID.SpotName, out var spot) == false)
                return;

            var currentTime = TridentIns.Instance.ObmeliaStateMachine.TimeState.GetCurrentData().Time;
            // Saved sector states are looked up by the playtime string for the current time, so a
            // spot can hold different states for each time.
            var sectorStates = spotData.GetSectorStates(TridentIns.Instance.ObmeliaStateMachine.TimeState.Other.GetPlaytimeString(currentTime));

            if (sectorStates != null)
            {
                // Every sector ID in the range map is visited; a sector with no saved entry keeps
                // its current state.
                foreach (var sectorID in spot.SectorNameToRange.Values)
                {
                    if (sectorStates.TryGetValue(sectorID, out var states))
                    {
                        var sector = spot.GetSector(sectorID);

                        foreach (var kvp in states)
                        {
                            sector.SetSectorState(kvp.Key, kvp.Value);
                        }
                    }
                }
            }

            // BGM is stopped only when the sub BGM group is playing; the pitch is set to 0.8
            // whenever play data and the spot exist.
            if (TridentIns.Instance.ObmeliaStateMachine.SoundState.CurrentGroup == SoundGroupID.SubBGM)
                TridentIns.Instance.ObmeliaStateMachine.SoundState.StopBGM();
            TridentIns.Instance.ObmeliaStateMachine.SoundState.ChangePitch(0.8f);
        }
        #endregion // Initialize

        #region Sector Movement

        /// <summary>
        /// 섹터로 이동할 수 있는지 확인합니다.
        /// </summary>
        /// <param name="sectorID">이동할 섹터 ID입니다.</param>
        /// <returns>이동 가능 여부입니다.</returns>
        public virtual bool CanMoveSector(int sectorID)
        {
            if (TridentIns.Instance.WaxingPlayModel.TryGetSpotData(_spotID.SpotName, out var spotData) == false)
                return false;

            var currentTime = TridentIns.Instance.ObmeliaStateMachine.TimeState.GetCurrentData().Time;
            var sectorMoveStateData = spotData.GetSectorMoveStateData(TridentIns.Instance.ObmeliaStateMachine.TimeState.Other.GetPlaytimeString(currentTime), _spotID.SectorID);
            // A non-connected move skips both the closed check and the custom check, so it is
            // always allowed.
            if (sectorMoveStateData.IsNonConnected == false)
            {
                if (sectorMoveStateData.IsClosed)
                    return false;

                if (sectorMoveStateData.CustomState != null)
                {
                    // The custom rule gets the current sector first and the target sector second;
                    // returning false blocks the move.
                    if (sectorMoveStateData.CustomState(_spotID.SectorID, sectorID) == false)
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 섹터로 이동할 수 없는 이유를 가져옵니다.
        /// </summary>
        /// <param name="sectorID">이동할 섹터 ID입니다.</param>
        /// <returns>이동할 수 없는 이유입니다.</returns>
        public virtual string CannotMoveSectorReason(int sectorID)
        {
            if (TridentIns.Instance.WaxingPlayModel.TryGetSpotData(_spotID.SpotName, out var spotData) == false)
                return string.Empty;

            var currentTime = TridentIns.Instance.ObmeliaStateMachine.TimeState.GetCurrentData().Time;
            var sectorMoveStateData = spotData.GetSectorMoveStateData(TridentIns.Instance.ObmeliaStateMachine.TimeState.Other.GetPlaytimeString(currentTime), _spotID.SectorID);
            // Only a closed state gives a reason; a move refused by the custom rule gets an empty
            // string here.
            if (sectorMoveStateData.IsClosed)
            {
                return sectorMoveStateData.GetClosedReason(_spotID.SectorID, sectorID);
            }

            return string.Empty;
        }

        /// <summary>
        /// 캐릭터 설정 점을 가져옵니다.
        /// </summary>
        /// <param name="sectorID">섹터 ID입니다.</param>
        /// <param name="setPointID">설정 점 ID입니다.</param>
        /// <returns>캐릭터 설정 점입니다.</returns>
        public virtual Transform GetCharacterSetPoint(int sectorID, int setPointID)
        {
            // Both keys must exist; a missing sector or set point makes the dictionary indexer
            // throw KeyNotFoundException.
            return SetPoints[sectorID][setPointID];
        }

        #endregion // Sector Movement

        #region Running Methods

        /// <summary>
        /// 두 섹터 사이의 거리를 가져옵니다.
        /// </summary>
        /// <param name="from">출발 섹터 ID입니다.</param>
        /// <param name="to">도착 섹터 ID입니다.</param>
        /// <returns>섹터 사이의 거리입니다.</returns>
        public abstract int Distance(int from, int to);

        /// <summary>
        /// 섹터 이름을 가져옵니다.
        /// </summary>
        /// <param name="sectorID">섹터 ID입니다.</param>
        /// <returns>섹터 이름입니다.</returns>
        public abstract string GetSectorName(int sectorID);

        /// <summary>
        /// 섹터를 이동합니다.
        /// </summary>
        /// <param name="sectorID">이동할 섹터 ID입니다.</param>
        public abstract UniTask MoveSector(int sectorID);

        /// <summary>
        /// 현재 섹터를 설정합니다.
        /// </summary>
        /// <param name="sectorID">설정할 섹터 ID입니다.</param>
        public abstract void SetCurrentSector(int sectorID);

        /// <summary>
        /// 스팟의 상태를 가져옵니다.
        /// </summary>
        /// <param name="sectorID">섹터 ID입니다.</param>
        /// <param name="stateID">상태 ID입니다.</param>
        /// <returns>스팟의 상태입니다.</returns>
        public virtual int GetSectorState(int sectorID, int stateID)
        {
            // This goes through the current spot in MCore rather than this instance, so it reads
            // another spot's sector if this one is not current.
            return MCore.Obmelia.Entrust.CurrentSpot.SectorFromID(sectorID).GetSectorState(stateID);
        }

        /// <summary>
        /// 스팟의 상태를 설정합니다.
        /// </summary>
        /// <param name="sectorID">섹터 ID입니다.</param>
        /// <param name="stateID">상태 ID입니다.</param>
        /// <param name="value">설정할 값입니다.</param>
        /// <returns>설정 성공 여부입니다.</returns>
        public virtual bool SetSectorState(int sectorID, int stateID, int value)
        {
            // Whatever the sector does with the value, this method always returns true.
            MCore.Obmelia.Entrust.CurrentSpot.SectorFromID(sectorID).SetSectorState(stateID, value);
            return true;
        }
        
        /// <summary>
        /// 스팟에 진입합니다.
        /// </summary>
        /// <returns>진입 성공 여부입니다.</returns>
        public virtual async UniTask<bool> Enter()
        {
            gameObject.SetActive(true);
            // Enter completes one frame after activation, so code awaiting it resumes only after a
            // frame has passed with the object active.
            await UniTask.DelayFrame(1);
            return true;
        }

        /// <summary>
        /// 스팟에서 퇴장합니다.
        /// </summary>
        /// <returns>퇴장 성공 여부입니다.</returns>
        public virtual async UniTask<bool> Exit()
        {
            // Exit likewise waits one frame after deactivation before reporting success.
            gameObject.SetActive(false);
            await UniTask.DelayFrame(1);
            return true;
        }

        /// <summary>
        /// 스팟을 표시합니다.
        /// </summary>
        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// 스팟을 숨깁니다.
        /// </summary>
        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }
        #endregion // Running Methods

        #endregion // Methods
    }
}
