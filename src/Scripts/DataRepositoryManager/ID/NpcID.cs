/*
 * Names the non-player characters; None is value 0, the default.
 */
namespace Obmelia
{
    public enum NpcID
    {
        None, Rabbit,
    }
}
