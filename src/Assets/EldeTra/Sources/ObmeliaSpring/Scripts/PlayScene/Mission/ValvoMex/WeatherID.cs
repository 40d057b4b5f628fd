namespace ValvoMex.PlayScene
{
    // The day's weather
    public enum WeatherID
    {
        /// <summary>
        /// Sunny is the default (0).
        /// </summary>
        Sunny, Rain,
    }
}
