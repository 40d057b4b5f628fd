using System.Collections.Generic;

namespace Obmelia.PlayScene.Mission.Deliver
{
    // The mission master table rows that carry data of their own
    public class MissionTable
    {
        public static readonly MissionTable instance = new();

        readonly Dictionary<MissionID, MissionTableEntry> _rows = new()
        {
            { MissionID.Cook_To_Haruko, new Cook_To_Haruko { ID = MissionID.Cook_To_Haruko } },
        };

        public MissionTableEntry GetMission(MissionID missionID) => _rows.GetValueOrDefault(missionID);
    }
}
