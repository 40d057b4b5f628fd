/*
 * Takane body that reuses SleepBodyBase, so it cannot be interacted with and refuses bubbles.
 */
namespace Obmelia.PlayScene
{
    public class ToiletTakaneBody : SleepBodyBase
    {
    }
}
