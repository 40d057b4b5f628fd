/*
 * Declares a single refresh group kind, Hour, and no other value.
 */
namespace Obmelia.PlayScene.Home.TakaneRoom
{
    public enum RefreshGroupType
    {
        Hour,
    }
}
