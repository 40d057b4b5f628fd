namespace GPM.Perspective.View.Category
{
    // What the gallery unlocks: an event's scene or a music track
    public enum GalleryType { Event, Bgm }
}
