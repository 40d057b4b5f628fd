namespace Obmelia.PlayScene.MioHome
{
    // Where an arrow of a room leads
    public enum MoveDirection
    {
        None, MainSector, Left, Right,
    }
}
