/*
 * Named identifiers for bubble contents; the enum holds two values.
 */
namespace Obmelia.Utilities
{
    public enum BubbleContentID
    {
        Pass, WakeUp_Sleepy_03,
    }
}
