namespace Obmelia.PlayScene.Event
{
    // Why the player's input is taken over
    public enum PlayerInputOverrideID { NotInteractive }
}
