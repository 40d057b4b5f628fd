using System.Collections.Generic;
using System.Linq;

namespace Obmelia.PlayScene.Home.Kitchen
{
    // The heroines who are out in the world now (their character shown) and the home room each stands in
    public class HomeCharacterData
    {
        public List<AliveCharacterData> GetAliveCharacterDatas()
        {
            var manager = CharacterManager.Instance;
            if (manager == null || manager._characters == null) return new List<AliveCharacterData>();
            return manager._characters.Values
                .Where(character => character != null && character.gameObject.activeInHierarchy)
                .Select(character => new AliveCharacterData(character.CharacterID, character.SpotID == SpotID.Home ? (RoomID)character.Sector : RoomID.None))
                .ToList();
        }

        public bool IsAlive(CharacterID characterID) => GetAliveCharacterDatas().Exists(data => data.ID == characterID);
    }
}
