/*
 * A BuffBase whose Name is ToTerm of "DailyGetGold".
 */
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public class DailyGetGold : BuffBase
    {
        public override string Name => "DailyGetGold".ToTerm();
    }
}
