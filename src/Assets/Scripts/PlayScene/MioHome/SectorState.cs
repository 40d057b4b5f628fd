namespace Obmelia.PlayScene.MioHome
{
    // Whether a room of Mio's home can be entered
    public enum SectorState
    {
        Active, Inactive,
    }
}
