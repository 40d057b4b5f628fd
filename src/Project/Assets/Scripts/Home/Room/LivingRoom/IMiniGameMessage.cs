/*
 * Lets Subject<T>.Receive stamp a bare MiniGameID into a new parameter object.
 */
namespace Obmelia.PlayScene.Home.LivingRoom
{
    public interface IMiniGameMessage
    {
        MiniGameID miniGameID { get; set; }
    }
}
