namespace Obmelia.PlayScene
{
    // A heroine's standing images
    public enum ImageID { Normal }
}
