/*
 * Lists mission states from None to Rewarded; None is 0, the default.
 */
namespace Obmelia
{
    public enum MissionState
    {
        None, Activated, Running, Doing, Clear, Completed, Rewarded,
    }
}
