/*
 * Names the three half-body positions; Left is 0, the default.
 */
namespace Obmelia.PlayScene
{
    public enum HalfBodyPosition
    {
        Left, Center, Right,
    }
}
