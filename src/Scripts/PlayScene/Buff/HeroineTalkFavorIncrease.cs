/*
 * A BuffBase whose Name is ToTerm of "HeroineTalkFavorIncrease".
 */
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public class HeroineTalkFavorIncrease:BuffBase
    {
        public override string Name => "HeroineTalkFavorIncrease".ToTerm();
    }
}
