/*
 * Places with music; each name becomes the first part of the clip name.
 */
namespace Obmelia.UI
{
    public enum BackgroundMusicID
    {
        HomeSecondFloorHallway,
    }
}
