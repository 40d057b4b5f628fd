namespace Obmelia
{
    // Game languages; JP/EN/KR and USEnglish are the short names used by the localize folders and the option screen.
    public enum Language
    {
        Japanese,
        English,
        Korean,
        /// <summary>
        /// The aliases share values, so JP equals Japanese and ToString may give either name.
        /// </summary>
        JP = Japanese,
        EN = English,
        USEnglish = English,
        KR = Korean,
    }
}
