/*
 * A BuffBase whose Name is ToTerm of "NapSleepVitalityIncrease".
 */
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public class NapSleepVitalityIncrease : BuffBase
    {
        public override string Name => "NapSleepVitalityIncrease".ToTerm();
    }
}
