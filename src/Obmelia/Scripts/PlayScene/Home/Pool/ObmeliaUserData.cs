namespace Obmelia.PlayScene.Home.Pool
{
    public class ObmeliaUserData
    {
        // The character the player controls.
        public CharacterID CurrentPlayerID = CharacterID.Player;
    }
}
