namespace GPM.Perspective.View.Category
{
    // The kinds of flags the treasure story keeps in the save
    public static class DataControllMemory
    {
        public enum DataControllMemoryID { IsOpenTresureMap }
    }
}
