using System.Collections.Generic;
using System.Linq;
using Obmelia.PlayScene.Mission.Reward;

namespace Obmelia.PlayScene.Illustration
{
    // The illustrations the story steps open: an illustration opens once its step has ended
    public class ManoIllustMissionCompleteData
    {
        public static readonly ManoIllustMissionCompleteData instance = new();

        static readonly Dictionary<string, MissionID> OpenedBy = new()
        {
            { MissionConst.Cook_To_Haruko_IllustName, MissionID.Treasure_After_Pick_Wood_Fox },
        };

        public bool CanOpen(string illustName) => OpenedBy.TryGetValue(illustName, out var id) && MissionManager.Instance.HasFinished(id);

        // How pleased the heroine is: the illustrations opened so far
        public int satisfy => OpenedBy.Keys.Count(CanOpen);
    }
}
