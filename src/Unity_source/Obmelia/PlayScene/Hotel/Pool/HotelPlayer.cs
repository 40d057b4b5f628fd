namespace Obmelia.PlayScene.Hotel
{
    // Who works at the hotel with the player: the character whose body the hotel's sectors tint and move
    public class HotelPlayer
    {
        public Character Character;
    }
}
