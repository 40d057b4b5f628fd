using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class CostDTO : IDTO<CostID>
    {
        public CostID id;
        public int Amount = 0;

        public CostID ID
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => id;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO<CostID> Clone()
        {
            var dto = new CostDTO();

            dto.id = id;
            dto.Amount = Amount;

            return dto;
        }
    }

    public class CostRepository : RepositoryBase<CostDTO, CostID> { }
}
