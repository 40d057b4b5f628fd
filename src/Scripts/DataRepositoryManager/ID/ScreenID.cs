/*
 * Names the screens as plain enum values; Menu is 0, the default.
 */
namespace Obmelia.PlayScene
{
    public enum ScreenID
    {
        Menu, MissionMap, clearance, monologue,
    }
}
