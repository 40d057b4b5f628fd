/*
 * A BuffBase whose Name is ToTerm of "HeroineGiftFavor".
 */
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public class HeroineGiftFavor : BuffBase
    {
        public override string Name => "HeroineGiftFavor".ToTerm();
    }
}
