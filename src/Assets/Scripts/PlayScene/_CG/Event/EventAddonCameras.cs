namespace Obmelia.GameSystem
{
    // The add-on cameras of the event camera; ReleaseVisibleLock releases their visible lock
    public class EventAddonCameras
    {
        /// <summary>
        /// Starts locked; nothing in this class locks it again once it is released.
        /// </summary>
        public bool VisibleLocked = true;

        public void ReleaseVisibleLock() => VisibleLocked = false;
    }
}
