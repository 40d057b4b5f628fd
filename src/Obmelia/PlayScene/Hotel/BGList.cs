/*
 * Lists hotel backgrounds; its one member, Hotel, is the default value 0.
 */
namespace Obmelia.PlayScene.Hotel
{
    public enum BGList
    {
        Hotel,
    }
}
