using System;
using Obmelia;

namespace Sinari.UI
{
    // Where a figure stands: the area (the spot's building), the sector, the area it came from; a stopped figure stays put
    [Serializable]
    public class CharacterMetaData
    {
        SpotID _area;
        public int Sector;
        public bool IsStopped;
        public SpotID LastArea;

        public SpotID Area
        {
            get => _area;
            set { if (value != _area) LastArea = _area; _area = value; }
        }
    }
}
