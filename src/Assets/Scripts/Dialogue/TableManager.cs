namespace Obmelia.PlayScene
{
    // Text tables of the play scene; keys are looked up in the current language's localize data
    public class TableManager
    {
        public static TableManager Instance { get; } = new();

        public string GetGlobalization(string table, string key) => string.IsNullOrEmpty(key) ? key : LocalizeManager.LocalizeText(key);
    }
}
