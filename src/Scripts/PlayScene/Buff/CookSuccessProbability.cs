/*
 * A BuffBase whose Name is ToTerm of "CookSuccessProbability".
 */
using Obmelia.UI.LocalizingText;

namespace Obmelia.PlayScene.Buff
{
    public class CookSuccessProbability : BuffBase
    {
        public override string Name => "CookSuccessProbability".ToTerm();
    }
}
