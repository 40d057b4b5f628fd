using System;

namespace Obmelia.PlayScene
{
    /// <summary>
    /// 빛나는 오브젝트의 상태 데이터입니다.
    /// </summary>
    public partial struct ShiningObjectStateData
    {
        #region Fields

        /// <summary>
        /// 클릭 함수입니다.
        /// </summary>
        public Func<bool> ClickFunction;

        /// <summary>
        /// 발견 예약 여부입니다.
        /// </summary>
        public bool IsReserved;

        /// <summary>
        /// 상호작용 가능 여부입니다.
        /// </summary>
        public bool Available;
        #endregion // Fields

        #region Methods

        /// <summary>
        /// 빛나는 오브젝트의 상태 데이터를 생성합니다.
        /// </summary>
        /// <param name="clickFunction">클릭 함수입니다.</param>
        /// <param name="isReserved">발견 예약 여부입니다.</param>
        /// <param name="available">상호작용 가능 여부입니다.</param>
        public ShiningObjectStateData(Func<bool> clickFunction = null, bool isReserved = false, bool available = false)
        {
            // Omitted arguments leave every field at its default, so this state equals
            // default(ShiningObjectStateData): no click function, not reserved, not available.
            ClickFunction = clickFunction;
            IsReserved = isReserved;
            Available = available;
        }
        #endregion // Methods
    }
}
