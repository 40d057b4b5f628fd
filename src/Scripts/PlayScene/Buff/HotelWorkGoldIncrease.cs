/*
 * A BuffBase whose Name is ToTerm of "HotelWorkGoldIncrease".
 */
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public class HotelWorkGoldIncrease : BuffBase
    {
        public override string Name => "HotelWorkGoldIncrease".ToTerm();
    }
}
