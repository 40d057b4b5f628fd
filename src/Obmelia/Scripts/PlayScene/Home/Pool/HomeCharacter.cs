using UnityEngine;

namespace Obmelia.PlayScene.Home.Pool
{
    // A character in the home: the map point it stands at (the entrance of the room it is in).
    public class HomeCharacter
    {
        public CharacterID ID;

        public Transform currentMapPoint =>
            HomeManager.Instance.CurrentRoom != null ? HomeManager.Instance.CurrentRoom.GetCharacterSetPoint(SetPointID.In) : null;
    }
}
