/*
 * Looks up localized text using the TextID member's name as the key.
 */
namespace Obmelia.PlayScene.Home.LivingRoom
{
    public static class TranslationHelper
    {
        public static string GetContent(TextID textID) => LocalizeManager.LocalizeText(textID.ToString());
    }
}
