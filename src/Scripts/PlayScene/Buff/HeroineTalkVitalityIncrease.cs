/*
 * A BuffBase whose Name is ToTerm of "HeroineTalkVitalityIncrease".
 */
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public class HeroineTalkVitalityIncrease:BuffBase
    {
        public override string Name => "HeroineTalkVitalityIncrease".ToTerm();
    }
}
