namespace Obmelia.SaveAndLoad
{
    // The background save: Start is true while one is being written (this game saves only when asked, so it stays off)
    public class AutoSaveManager
    {
        /// <summary>
        /// One shared instance, made when the class is first used.
        /// </summary>
        public static readonly AutoSaveManager Instance = new();

        public bool Start { get; set; }
    }
}
