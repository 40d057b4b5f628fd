/*
 * Day count and TimeID record, with a repository that keeps it without an ID; Clone copies both
 * fields.
 */
namespace Obmelia
{
    public class TimeDTO : IDTO
    {
        public int Day;
        public TimeID Time;

        public IDTO Clone() => (IDTO)MemberwiseClone();
    }

    public class TimeRepository : RepositoryBase<TimeDTO>
    {
    }
}
