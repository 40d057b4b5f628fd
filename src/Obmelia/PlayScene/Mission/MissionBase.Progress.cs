namespace Obmelia.PlayScene.Mission
{
    public abstract partial class MissionBase
    {
        /// <summary>
        /// Always equal to IsFinished.
        /// </summary>
        public bool HasComplete => IsFinished;

        // Raised when the mission's progress text changes (the panel redraws it)
        public System.Action OnTextChange;
    }
}
