using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class TimeDTO : IDTO
    {
        public int Day = 1; // a new game starts on day 1 (TimeManager.GetDate counts from day 1)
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

    /// <summary>
    /// No override: ShowAllData prints only the type name.
    /// </summary>
    public class TimeRepository : RepositoryBase<TimeDTO> { }
}
