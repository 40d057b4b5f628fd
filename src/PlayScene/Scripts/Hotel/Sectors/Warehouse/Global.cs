using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Warehouse
{
    // The play's global parts the back rooms move: the player's party
    public static class Global
    {
        public static PartyCharacter Player => Object.FindObjectOfType<PartyCharacter>(true);
    }
}
