/*
 * A BuffBase whose Name is ToTerm of "FishFightTime".
 */
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public class FishFightTimeIncrease : BuffBase
    {
        public override string Name => "FishFightTime".ToTerm();
    }
}
