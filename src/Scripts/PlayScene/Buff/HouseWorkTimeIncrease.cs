/*
 * A BuffBase whose Name is ToTerm of "HouseWorkTimeIncrease".
 */
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public class HouseWorkTimeIncrease : BuffBase
    {
        public override string Name => "HouseWorkTimeIncrease".ToTerm();
    }
}
