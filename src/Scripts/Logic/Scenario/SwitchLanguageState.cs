namespace Obmelia
{
    // The scenario book's default column ("Text") is written in English; other languages read "Text_<Language>" cells.
    public static class SwitchLanguageState
    {
        public const string DefaultLanguage = nameof(Language.English);

        public static bool IsDefaultLanguage(string language) => string.IsNullOrEmpty(language) || language == DefaultLanguage;
    }
}
