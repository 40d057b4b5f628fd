namespace Obmelia.PlayScene
{
    // Windows opened from the bottom bar and the mission screen.
    public enum UIType
    {
        /// <summary>
        /// Values number by order (FishIllustrationUI = 0, UI_MegaMissionGraph = 1); reordering
        /// changes any number stored for them.
        /// </summary>
        FishIllustrationUI,
        UI_MegaMissionGraph,
    }
}
