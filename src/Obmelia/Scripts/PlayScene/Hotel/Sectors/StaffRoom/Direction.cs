/*
 * Two horizontal sides, Left and Right, and no other value.
 */
namespace Obmelia.PlayScene
{
    public enum Direction
    {
        Left,
        Right,
    }
}
