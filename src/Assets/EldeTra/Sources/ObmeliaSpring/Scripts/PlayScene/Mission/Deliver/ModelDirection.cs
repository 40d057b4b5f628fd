namespace Obmelia.PlayScene.Mission.Deliver
{
    // The way an actor faces
    public enum ModelDirection
    {
        /// <summary>
        /// Left is the default (0).
        /// </summary>
        Left, Right,
    }
}
