/*
 * A lowercase alias of CurrentTime, read on the TimeManager instance.
 */
namespace Obmelia.PlayScene
{
    public partial class TimeManager
    {
        public TimeID currentTime => CurrentTime;
    }
}
