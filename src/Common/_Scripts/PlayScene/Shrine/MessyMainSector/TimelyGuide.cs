namespace Obmelia.UI.Tutorial
{
    // Guides that start at a time of day (kept by gpm.Guide)
    public static class TimelyGuide
    {
        public enum ID { ShrineBlacksmithMaterial }
    }
}
