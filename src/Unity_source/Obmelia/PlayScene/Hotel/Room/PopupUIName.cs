namespace Obmelia.PlayScene.Hotel
{
    // The hotel's popups, as observer ids
    public enum PopupUIName { MiniGameMenu = 1000 }
}
