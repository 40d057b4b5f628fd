namespace Obmelia.PlayScene.Home.PlayerRoom
{
    // Story variables the player's room reads (kept as scenario parameters of the same name).
    public enum VariableID
    {
        DoneOpenPandora,
    }
}
