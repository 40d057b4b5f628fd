using System;
using Obmelia;

namespace Sinari.UI
{
    // Where a spot of an event lies: the map spot and its sector (and who it is for)
    [Serializable]
    public class SpotLocation
    {
        public SpotID Spot;
        public int Sector;
        public CharacterID CharacterID;

        public bool SameAs(SpotLocation other) => other != null && other.Spot == Spot && other.Sector == Sector;
    }
}
