namespace PelleTec.Data.SaveAndLoad
{
    // Saved copies of game data by kind
    public static class DTOSaveManager
    {
        public static readonly MissionSaveStore MissionManager = new();
    }
}
