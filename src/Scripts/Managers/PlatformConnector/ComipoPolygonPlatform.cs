namespace Obmelia
{
    // Comipo Polygon build: no sign-in of its own; save files are kept locally as on the dummy platform
    public class ComipoPolygonPlatform : DummyPlatform
    {
    }
}
