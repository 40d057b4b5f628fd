/*
 * Base class for a room of the home. Init stores the owning Home and this room's RoomID for
 * subclasses to use.
 */
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Hotel;

namespace Obmelia.PlayScene.Home
{
    public abstract partial class HomeRoom : Sector, IInitializable<Home, RoomID>
    {
        public Home _home;
        public RoomID _roomID;

        public virtual void Init(Home home, RoomID roomID)
        {
            _home = home;
            _roomID = roomID;
        }
    }
}
