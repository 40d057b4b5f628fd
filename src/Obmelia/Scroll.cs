/*
 * Maps the spot manager's current spot and sector to an environment category: the kitchen sector
 * of the home gives Kitchen, any other home sector gives Home, the beach gives Beach, and anything
 * else, or no spot manager, gives None.
 */
using Obmelia.PlayScene;

namespace Obmelia
{
    // Where the player's view is: the home's kitchen, the beach, or elsewhere
    public static class Scroll
    {
        public static Env.Category.CategoryID GetCurrentScrollId()
        {
            var spots = SpotManager.Instance;
            if (spots == null) return Env.Category.CategoryID.None;
            if (spots.CurrentSpot == SpotID.Home)
                return spots.CurrentSector == (int)RoomID.Kitchen ? Env.Category.CategoryID.Kitchen : Env.Category.CategoryID.Home;
            return spots.CurrentSpot == SpotID.Beach ? Env.Category.CategoryID.Beach : Env.Category.CategoryID.None;
        }
    }
}
