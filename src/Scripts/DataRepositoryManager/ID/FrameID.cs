/*
 * Names the time frames Past, Present and Future, with None as 0.
 */
namespace Obmelia.PlayScene
{
    public enum FrameID
    {
        None, Past, Present, Future,
    }
}
