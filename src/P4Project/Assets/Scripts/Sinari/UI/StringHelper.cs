namespace Obmelia.UI.String
{
    // Gallery titles of the Sinari stories: "<heroine>の思い出 <chapter>・<scene>"
    public static class StringHelper
    {
        public const string EliaFormat = "{0}の思い出 {1}・{2}";

        public static string GetReplacedEliaString(string heroine, string chapter, string scene) =>
            string.Format(EliaFormat, heroine, chapter, scene);
    }
}
