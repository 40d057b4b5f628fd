namespace Obmelia.GameSystem
{
    // The add-on cameras of the event camera; nib releases their visible lock
    public class EventAddonCameras
    {
        public bool VisibleLocked = true;

        public void nib() => VisibleLocked = false;
    }
}
