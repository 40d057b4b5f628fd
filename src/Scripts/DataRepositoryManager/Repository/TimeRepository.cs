using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class TimeDTO : IDTO
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO Clone()
        {
            var dto = new TimeDTO();

            return dto;
        }
    }

    public class TimeRepository : RepositoryBase<TimeDTO> { }
}
