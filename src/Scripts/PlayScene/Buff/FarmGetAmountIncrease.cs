/*
 * A BuffBase whose Name is ToTerm of "FarmGetAmountIncrease".
 */
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public class FarmGetAmountIncrease:BuffBase
    {
        public override string Name => "FarmGetAmountIncrease".ToTerm();
    }
}
