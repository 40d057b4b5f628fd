using Obmelia.PlayScene.Mission;

namespace Obmelia.PlayScene
{
    public partial class MissionManager
    {
        // A mission that joins with its scene part (the shining-object missions with the sparkles)
        public void AddMission(MissionID missionID, MissionBase mission)
        {
            if (Missions.ContainsKey(missionID)) return;
            mission.Init(missionID);
            mission.EnsureSummary();
            _missions[missionID] = mission;
        }
    }
}
