namespace Obmelia.UI
{
    // The play scene's UI groups ObmeliaUI switches (child objects named after them)
    public enum EUINumber { PlayerControl }
}
