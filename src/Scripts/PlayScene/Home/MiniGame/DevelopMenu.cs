namespace Obmelia.PlayScene.Home.MiniGame
{
    // Whether a popup (or a mini-game started from a room object) is open: room objects stop highlighting meanwhile
    public class DevelopMenu
    {
        public static readonly DevelopMenu B = new();

        public bool isPopupState;
    }
}
