/*
 * Keeps one CharacterData per heroine in a static dictionary, built for the three IDs in Heroines
 * when the class is first touched; the constructor derives the name keys from the ID and loads two
 * sprites from Resources.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // A heroine's master data (images, text keys) and her running state.
    public partial class CharacterData
    {
        /// <summary>
        /// Only these three IDs get an entry in Characters, so indexing the dictionary with another
        /// ID throws KeyNotFoundException.
        /// </summary>
        public static readonly CharacterID[] Heroines = { CharacterID.Asami, CharacterID.Mio, CharacterID.Takane };

        public static readonly Dictionary<CharacterID, CharacterData> Characters = Heroines.ToDictionary(id => id, id => new CharacterData(id));

        // asset key of the hotel owner's half-body sprites
        public const string RamielSprites = "Ramiel";

        public CharacterID CharacterID;
        public string Key;
        public string TextGroupKey;
        public Sprite HeadImage;
        public Sprite FavorIcon;
        public CharacterEscapeState EscapeState;
        public int GameMissionStep;
        public InteractionData InteractionData = new();

        public CharacterData(CharacterID characterID)
        {
            CharacterID = characterID;
            Key = characterID.ToString();
            // Uses the same CHARACTER_ prefix that IDExtensions.CharacterName localizes with.
            TextGroupKey = $"CHARACTER_{characterID}";
            // For Mio this loads Images/Character/Mio/Head; Resources.Load returns null when no
            // asset sits at that path.
            HeadImage = Resources.Load<Sprite>($"Images/Character/{Key}/Head");
            FavorIcon = Resources.Load<Sprite>($"Images/Character/{Key}/Favor");
        }
    }

    // The interaction buttons a character offers.
    public class InteractionData
    {
        public List<string> UIDatas = new();
    }
}
