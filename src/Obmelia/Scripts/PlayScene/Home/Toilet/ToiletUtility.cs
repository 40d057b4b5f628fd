using System.Linq;
using Obmelia.PlayScene.Home.Pool;

namespace Obmelia.PlayScene.Home.Toilet
{
    public static class ToiletUtility
    {
        // The iridescent (pool) machine of the room the player is in, when it is there to be used.
        public static bool TryGetIridescentMachineInteractor(out PoolMachine machine)
        {
            var room = HomeManager.Instance.CurrentRoom;
            machine = room != null ? room.GetComponentsInChildren<PoolMachine>().FirstOrDefault() : null;
            return machine != null && machine.gameObject.activeInHierarchy;
        }
    }
}
