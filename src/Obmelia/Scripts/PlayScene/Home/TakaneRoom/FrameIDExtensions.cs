/*
 * Maps Past, Present and Future to the FrameID of the same name; any other TimeID gives
 * FrameID.None.
 */
namespace Obmelia.PlayScene.Home
{
    public static class FrameIDExtensions
    {
        // The frame that belongs to a timeline.
        public static FrameID ToFrameID(this TimeID timeID) => timeID switch
        {
            TimeID.Past => FrameID.Past,
            TimeID.Present => FrameID.Present,
            TimeID.Future => FrameID.Future,
            _ => FrameID.None,
        };
    }
}
