namespace Obmelia.PlayScene.Hotel.Lobby
{
    // The hotel's areas a character can stand in
    public enum PlayAreaType { None, Lobby, StaffRoom, Pool }
}
