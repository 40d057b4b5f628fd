using UnityEngine;

namespace Obmelia.PlayScene
{
    // The levels the wishes raise (a heroine's favour level, the player's vitality level), kept in the player's prefs
    public class CharacterDataTable
    {
        public Row GetByCharacterId(CharacterID characterID) => new(characterID);

        public class Row
        {
            readonly CharacterID _id;
            public Row(CharacterID id) => _id = id;

            public int FavorLevel { get => PlayerPrefs.GetInt($"FavorLevel_{_id}", 0); set => PlayerPrefs.SetInt($"FavorLevel_{_id}", value); }
            public int VitalityLevel { get => PlayerPrefs.GetInt($"VitalityLevel_{_id}", 0); set => PlayerPrefs.SetInt($"VitalityLevel_{_id}", value); }
        }
    }
}
