namespace Obmelia.PlayScene.Mission.Deliver
{
    // Story pages the player collects
    public enum StoryID
    {
        /// <summary>
        /// The only page so far, and the default (0).
        /// </summary>
        ShrineClean,
    }
}
