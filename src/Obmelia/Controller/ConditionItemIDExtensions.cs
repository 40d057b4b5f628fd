/*
 * Gives each cutscene item its localized name under the key Item.<member>.
 */
namespace Obmelia.Controller
{
    public static class ConditionItemIDExtensions
    {
        public static string Name(this ConditionItemID id) => LocalizeManager.LocalizeText($"Item.{id}");
    }
}
