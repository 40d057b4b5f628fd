using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    /// <summary>
    /// 섹터 정보입니다.
    /// </summary>
    public abstract partial class Sector : MonoBehaviour, ISector, IEnterable, IShowable
    {
        #region Properties

        /// <summary>
        /// 섹터 상태입니다.
        /// </summary>
        public Dictionary<int, int> _sectorState = new();

        /// <summary>
        /// 섹터 이름입니다.
        /// </summary>

        public abstract string Name { get; }

        /// <summary>
        /// 설정 점입니다.
        /// </summary>
        public abstract IReadOnlyDictionary<int, Transform> SetPoints { get; }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// 캐릭터 설정 점을 가져옵니다.
        /// </summary>
        /// <param name="setPointID">설정 점 ID입니다.</param>
        /// <returns>캐릭터 설정 점입니다.</returns>
        public virtual Transform GetCharacterSetPoint(int setPointID)
        {
            // Throws KeyNotFoundException for an ID that is not in SetPoints.
            return SetPoints[setPointID];
        }

        /// <summary>
        /// 섹터 상태를 가져옵니다.
        /// </summary>
        /// <param name="stateID">상태 ID입니다.</param>
        /// <returns>상태 값입니다.</returns>
        public int GetSectorState(int stateID)
        {
            // A state never set reads as 0, so 0 has to mean the initial state.
            return _sectorState!.GetValueOrDefault(stateID, 0);
        }

        /// <summary>
        /// 섹터 상태를 설정합니다.
        /// </summary>
        /// <param name="stateID">상태 ID입니다.</param>
        /// <param name="value">설정할 값입니다.</param>
        /// <returns>설정 성공 여부입니다.</returns>
        public virtual bool SetSectorState(int stateID, int value)
        {
            // Overwrites any earlier value. This base version always reports success, though
            // overrides may return false.
            _sectorState[stateID] = value;
            return true;
        }

        /// <summary>
        /// 섹터에 진입합니다.
        /// </summary>
        /// <returns>진입 성공 여부입니다.</returns>
        public virtual async UniTask<bool> Enter()
        {
            gameObject.SetActive(true);
            // The caller resumes one frame after activation, so the sector's components have had a
            // frame to start first.
            await UniTask.DelayFrame(1);
            return true;
        }

        /// <summary>
        /// 섹터에서 퇴장합니다.
        /// </summary>
        /// <returns>퇴장 성공 여부입니다.</returns>
        public virtual async UniTask<bool> Exit()
        {
            gameObject.SetActive(false);
            // Also returns one frame later, after the deactivation.
            await UniTask.DelayFrame(1);
            return true;
        }

        /// <summary>
        /// 섹터를 표시합니다.
        /// </summary>
        public virtual void Show()
        {
            // Unlike Enter, this shows the sector at once without waiting a frame.
            gameObject.SetActive(true);
        }

        /// <summary>
        /// 섹터를 숨깁니다.
        /// </summary>
        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        #endregion // Methods
    }
}
