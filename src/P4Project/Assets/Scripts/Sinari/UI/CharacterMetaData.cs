using System;
using Obmelia;

namespace Sinari.UI
{
    // Where a figure stands: the area (the spot's building) and the sector
    [Serializable]
    public class CharacterMetaData
    {
        public SpotID Area;
        public int Sector;
    }
}
