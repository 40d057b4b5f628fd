namespace Obmelia.PlayScene.Home
{
    // Home events on the Observer bus
    public enum HomeEvent
    {
        CharacterSwitched, UnsubscribeButtons, UpdateRoomButtons,
    }
}
