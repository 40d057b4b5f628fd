namespace Obmelia.GameSystem.DataInterface
{
    // Keys of the game's single config values
    public enum ConfigID
    {
        MioDialogueID,
    }
}
