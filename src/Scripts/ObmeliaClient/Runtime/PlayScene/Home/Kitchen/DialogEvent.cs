namespace Obmelia.UI.Window
{
    // Dialog events on the Observer bus: Called carries the dialog and the mini-game it leads to
    public enum DialogEvent
    {
        Called,
    }
}
