/*
 * A two-value enum: Day is 0 and Night is 1.
 */
namespace Obmelia.PlayScene.Event
{
    public enum Hair { Day, Night }
}
