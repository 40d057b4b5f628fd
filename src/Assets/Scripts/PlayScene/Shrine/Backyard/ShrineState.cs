namespace Obmelia.PlayScene.Shrine.Backyard
{
    // A shrine sector is inactive until the player enters it.
    public enum ShrineState { Inactive, Active }
}
