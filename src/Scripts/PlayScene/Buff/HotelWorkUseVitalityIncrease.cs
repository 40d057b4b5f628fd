/*
 * A BuffBase whose Name is ToTerm of "HouseWorkGoldIncrease".
 */
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public class HotelWorkUseVitalityIncrease : BuffBase
    {
        public override string Name => "HouseWorkGoldIncrease".ToTerm();
    }
}
