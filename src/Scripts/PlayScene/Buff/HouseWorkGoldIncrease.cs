/*
 * A BuffBase whose Name is ToTerm of "HouseWorkGoldIncrease".
 */
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public class HouseWorkGoldIncrease : BuffBase
    {
        public override string Name => "HouseWorkGoldIncrease".ToTerm();
    }
}
