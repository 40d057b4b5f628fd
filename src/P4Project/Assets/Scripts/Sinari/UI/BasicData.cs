using System;
using Obmelia;

namespace Sinari.UI
{
    // The Sinari stories' view of the play data (the active player's data)
    public static class BasicData
    {
        public static PlayerData PlayerDataActive { get; } = new();

        // A spot's area is the building it belongs to: the first part of its name (Home_Kitchen -> Home)
        public static SpotID SpotToAreaLoad(SpotID spot) =>
            Enum.TryParse<SpotID>(spot.ToString().Split('_')[0], out var area) ? area : spot;
    }
}
