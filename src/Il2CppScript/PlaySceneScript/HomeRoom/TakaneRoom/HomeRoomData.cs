/*
 * A room's spots keyed by ID, each recording whether it can be used.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene.Home
{
    public class HomeRoomData
    {
        public Dictionary<SpotID, HomeSpotData> Spots { get; } = new();
    }
}
