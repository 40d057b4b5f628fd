using Obmelia;

namespace Sinari.UI
{
    // Asami's heart (her favour), the global story flags and the scratch values the stories leave for one another
    public class PlayerData
    {
        public HeartParam AsamiHeart3 { get; } = new(CharacterID.Asami);
        public FlagSet OwnGlobal { get; } = new();
        public string[] VolatileParam { get; } = new string[16];
    }
}
