/*
 * Holds one shared ObmeliaUserData for the whole process.
 */
namespace Obmelia.PlayScene.Home.Pool
{
    public static class ObmeliaSystem
    {
        public static readonly ObmeliaUserData userData = new();
    }
}
