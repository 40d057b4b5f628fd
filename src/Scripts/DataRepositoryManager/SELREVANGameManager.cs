namespace Obmelia
{
    // Gives DataRepositoryManager the stored save files.
    public static class SELREVANGameManager
    {
        public static readonly SaveFileStore SaveData = new();

        public class SaveFileStore
        {
            // the slot's JSON text, or "" when the slot is empty
            public string GetSaveData(int slotID) => PlatformConnector.Load(string.Format(SaveManager.SaveFileFormat, slotID)) ?? "";
        }
    }
}
