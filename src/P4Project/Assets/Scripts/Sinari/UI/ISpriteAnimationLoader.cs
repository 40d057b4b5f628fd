namespace Sinari.UI
{
    // Loads the frames of a sprite animation from the given resource path
    public interface ISpriteAnimationLoader
    {
        void LoadSprites(string path, bool playAtOnce);
    }
}
