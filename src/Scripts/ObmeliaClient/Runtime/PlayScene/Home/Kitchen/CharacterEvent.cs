namespace Obmelia.UI.Window
{
    // Heroine events on the Observer bus: ShowDialog opens the talk of the heroine the player is with
    public enum CharacterEvent
    {
        ShowDialog,
    }
}
