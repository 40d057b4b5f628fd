using System;
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    /// <summary>
    /// 빛나는 오브젝트 데이터입니다.
    /// </summary>
    public struct ShiningObjectData : IEquatable<ShiningObjectData>
    {   
        #region Fields

        /// <summary>
        /// 스팟 ID입니다.
        /// </summary>
        public SpotID SpotID;

        /// <summary>
        /// 섹터 ID입니다.
        /// </summary>
        public int SectorID;

        /// <summary>
        /// 빛나는 오브젝트 ID입니다.
        /// </summary>
        public int ShiningObjectID;

        #endregion // Fields

        #region Methods

        #region ShiningObjectData

        /// <summary>
        /// 빛나는 오브젝트 데이터를 생성합니다.
        /// </summary>
        /// <param name="spotID">스팟 ID입니다.</param>
        /// <param name="sectorID">섹터 ID입니다.</param>
        /// <param name="shiningObjectID">빛나는 오브젝트 ID입니다.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ShiningObjectData(SpotID spotID, int sectorID, int shiningObjectID)
        {
            // These three fields are the whole identity: Equals, == and GetHashCode compare only
            // them, and no value is checked here.
            SpotID = spotID;
            SectorID = sectorID;
            ShiningObjectID = shiningObjectID;
        }
        #endregion // ShiningObjectData

        #region IEquatable<ShiningObjectData>
        
        /// <inheritdoc cref="IEquatable{T}.Equals(T)"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(ShiningObjectData other)
            => SpotID.Equals(other.SpotID) && SectorID.Equals(other.SectorID) && ShiningObjectID.Equals(other.ShiningObjectID);
        #endregion // IEquatable<ShiningObjectData>

        #region Overrides

        /// <inheritdoc cref="object.Equals(object)"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
            => obj is ShiningObjectData shiningObjectData && Equals(shiningObjectData);


        /// <inheritdoc cref="object.GetHashCode"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
            => SpotID.GetHashCode() ^ SectorID.GetHashCode() ^ ShiningObjectID.GetHashCode();
        #endregion // Overrides

        #region Operators

        /// <summary>
        /// left와 right가 같은지 확인합니다.
        /// </summary>
        /// <param name="lhs">left 변수입니다.</param>
        /// <param name="rhs">right 변수입니다.</param>
        /// <returns>해당 값이 같은지 확인합니다.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(ShiningObjectData lhs, ShiningObjectData rhs)
            => lhs.Equals(rhs);

        /// <summary>
        /// left와 right가 다른지 확인합니다.
        /// </summary>
        /// <param name="lhs">left 변수입니다.</param>
        /// <param name="rhs">right 변수입니다.</param>
        /// <returns>해당 값이 다른지 확인합니다.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(ShiningObjectData lhs, ShiningObjectData rhs)
            => !lhs.Equals(rhs);

        #endregion // Operators

        #endregion // Methods
    }
}
