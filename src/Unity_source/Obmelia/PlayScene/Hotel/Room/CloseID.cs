namespace Obmelia.PlayScene.Hotel
{
    // Why a hotel popup closed, as an observer id
    public enum CloseID { MiniGame = 2000 }
}
