using UnityEngine;

namespace Obmelia.PlayScene
{
    /// <summary>
    /// 시간대 갱신 ITimelyRefresh 입니다.
    /// </summary>
    public class TimelyRefresh : MonoBehaviour, ITimelyRefresh
    {
        #region Properties

        /// <summary>
        /// 스프라이트 렌더러입니다.
        /// </summary>
        [SerializeField]
        public SpriteRenderer _spriteRenderer;

        /// <summary>
        /// 유지되는 동안의 시간대별 스프라이트들입니다.
        /// </summary>
        [SerializeField]
        public SerializedDictionary<TimeID, Sprite> _timeSprites;

        /// <summary>
        /// 스프라이트입니다.
        /// </summary>
        public Sprite Sprite => _timeSprites.GetValueOrDefault(TridentIns.Instance.ObmeliaStateMachine.TimeState.GetCurrentData().Time);
        
        #endregion // Properties

        #region Methods
            
        #region ITimelyRefresh

        /// <inheritdoc cref="ITimelyRefresh.RefreshTimely"/>
        public void RefreshTimely()
        {
            // The sprite changes at once with no fade; a time with no entry sets it to null and
            // nothing is drawn.
            _spriteRenderer.sprite = Sprite;
        }
        #endregion // ITimelyRefresh

        #endregion // Methods
    }
}
