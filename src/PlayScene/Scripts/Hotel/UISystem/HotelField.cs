using Obmelia.PlayScene.Hotel.Warehouse;
using UnityEngine;

namespace Obmelia.UISystem
{
    // The hotel field's objects: the party's lead and its move settings
    public static class HotelField
    {
        public static PartyCharacter Player => Global.Player;
        /// <summary>
        /// Searches the scene, inactive objects included, on every read; it is null when none
        /// exists.
        /// </summary>
        public static MoveSettings _moveSettings => Object.FindObjectOfType<MoveSettings>(true);
        public static MoveSettings MoveSettings => _moveSettings;
    }
}
