/*
 * A BuffBase whose Name is ToTerm of "FishSellPriceIncrease".
 */
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public class FishSellPriceIncrease : BuffBase
    {
        public override string Name => "FishSellPriceIncrease".ToTerm();
    }
}
