using Obmelia;
using System;
using System.Collections.Generic;
using System.Linq;
using Obmelia.PlayScene;

namespace PelleTec.Data
{
    // A spot as missions see it: its parameters and the mission task set on it
    public class SpotData
    {
        public static readonly Dictionary<SpotID, SpotData> Spots = Enum.GetValues(typeof(SpotID)).Cast<SpotID>().Distinct().ToDictionary(id => id, id => new SpotData(id));

        public readonly SpotID SpotID;
        public readonly DTOParameterObject Parameters = new();
        public SpotDTO MissionSpot { get; private set; }

        public SpotData(SpotID spotID) => SpotID = spotID;

        // the spot opens for the mission's task
        public void SetSpotMiniGame(SpotDTO spotDTO)
        {
            spotDTO.Available = true;
            MissionSpot = spotDTO;
        }
    }
}
