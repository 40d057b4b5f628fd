namespace Obmelia.PlayScene.MiniGame
{
    // Names of the animated character nodes of the mini-game screens
    public enum AnimatorNodeID
    {
        /// <summary>
        /// The only value.
        /// </summary>
        Normal,
    }
}
