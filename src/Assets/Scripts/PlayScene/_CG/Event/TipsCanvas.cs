namespace Obmelia.GameSystem
{
    // The tips canvas: the gallery thumbnail it shows in the fast view (None when closed)
    [System.Serializable]
    public class TipsCanvas
    {
        public GalleryId? Shown;

        public void OpenFastView(GalleryId id) => Shown = id;

        public void Inactivate() => Shown = null;
    }
}
