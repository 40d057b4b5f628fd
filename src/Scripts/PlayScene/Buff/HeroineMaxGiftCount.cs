/*
 * A BuffBase whose Name is ToTerm of "HeroineMaxGiftCount".
 */
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public class HeroineMaxGiftCount : BuffBase
    {
        public override string Name => "HeroineMaxGiftCount".ToTerm();
    }
}
