namespace Obmelia.PlayScene.Home.Kitchen
{
    // A heroine out in the world and the home room she stands in (None outside the home)
    public class AliveCharacterData
    {
        public readonly CharacterID ID;
        public readonly RoomID Home;

        public AliveCharacterData(CharacterID id, RoomID home)
        {
            ID = id;
            Home = home;
        }
    }
}
