/*
 * A BuffBase whose Name is ToTerm of "IrochiProbIncrease".
 */
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public class IrochiProbIncrease : BuffBase
    {
        public override string Name => "IrochiProbIncrease".ToTerm();
    }
}
