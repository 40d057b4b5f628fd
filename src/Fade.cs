namespace Obmelia.PlayScene.LightHouse
{
    // Direction of a sector fade
    public enum Fade
    {
        In,
        Out,
    }
}
