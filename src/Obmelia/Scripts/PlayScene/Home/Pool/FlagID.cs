namespace Obmelia.PlayScene.Home.Pool
{
    // Flags of the home's map points.
    public enum FlagID
    {
        CHR_PresentPoolSitePoint,
    }
}
