using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class TimeDTO : IDTO
    {
        public int Day;
        public TimeID Time;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO Clone()
        {
            var dto = new TimeDTO();
            dto.Day = Day;
            dto.Time = Time;

            return dto;
        }
    }

    public class TimeRepository : RepositoryBase<TimeDTO> { }
}
