namespace Obmelia.PlayScene
{
    // Size class of a caught fish (the fish book shows one icon per class).
    public enum FishSize
    {
        /// <summary>
        /// Each value needs an entry in FishIllustrationPopup._fishSizeSprites, or the popup throws
        /// for fish of that size.
        /// </summary>
        Small,
        Medium,
        Large,
        Extreme,
    }
}
