namespace Obmelia
{
    // The platforms the game is built for; Mode is the one of this build (Steam)
    public enum RuntimePlatformMode
    {
        Dummy,
        Steam,
        ComipoPolygon,
        Mode = Steam,
    }
}
