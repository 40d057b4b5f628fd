namespace GPM.Scroll3D.Scroll
{
    // The category screen's scroll, which the player drags unless a scene holds it
    public class CategoryScroll
    {
        public bool IsPlayerInteractive { get; private set; } = true;
        public void SetPlayerInteractive(bool interactive) => IsPlayerInteractive = interactive;
    }
}
