namespace Obmelia.UI.Window
{
    // Dialogs of the home; a room object's mini-game dialog takes the mini-game's number
    public enum DialogID
    {
        None,
        HomeNap,
    }
}
