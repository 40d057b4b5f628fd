using System;
using Obmelia;

namespace Sinari.UI
{
    // Asami's heart (her favour), the global story flags and the scratch values the stories leave for one another,
    // the pictures and looks the player owns, who stands at each spot's sector and what the figures do at each spot
    public class PlayerData
    {
        public HeartParam AsamiHeart3 { get; } = new(CharacterID.Asami);
        public FlagSet OwnGlobal { get; } = new();
        public string[] VolatileParam { get; } = new string[16];
        public FlagSet OwnPicture { get; } = new();
        public FlagSet Charcter { get; } = new();
        public int BasicDataVersion = 1;
        public ActionHandle AsamiActionHandle { get; } = new(BasicData.SpotSlots * BasicData.SaveCharacterID.Length);
        public SinariEnums.CharacterID[,] SpotCharacter { get; } = new SinariEnums.CharacterID[Enum.GetValues<SpotID>().Length, 16];

        // The abilities a global level gives: each level opens the next one
        public static bool[] GetAbilityValue(int level)
        {
            var abilities = new bool[32];
            for (int i = 0; i < Math.Min(level, abilities.Length); i++) abilities[i] = true;
            return abilities;
        }
    }
}
