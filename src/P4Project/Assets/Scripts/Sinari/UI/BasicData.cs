using System;
using Obmelia;

namespace Sinari.UI
{
    // The Sinari stories' view of the play data (the active player's data)
    public static class BasicData
    {
        // The figures' action table: one slot per spot (the first SpotSlots spots) and per saved character
        public const int SpotSlots = 71;

        public static readonly SinariEnums.CharacterID[] SaveCharacterID = Enum.GetValues<SinariEnums.CharacterID>();

        public static PlayerData PlayerDataActive { get; } = new();

        // A spot's area is the building it belongs to: the first part of its name (Home_Kitchen -> Home)
        public static SpotID SpotToAreaLoad(SpotID spot) =>
            Enum.TryParse<SpotID>(spot.ToString().Split('_')[0], out var area) ? area : spot;

        // The slot of a spot in the action table (its first character), and of a character at a spot
        public static int SpotToIDLoad(int spot) => SpotToIDLoad(0, spot);

        public static int SpotToIDLoad(int character, int spot) => spot * SaveCharacterID.Length + character;

        public static int SpotToIDLoad(int spot, SinariEnums.CharacterID character) => SpotToIDLoad((int)character, spot);
    }
}
