using System;

namespace Obmelia.PlayScene
{
    public partial class HouseWorkUI
    {
        public MiniGameAudio _AudioManager => MiniGameAudio.Instance;
    }

    public partial class HouseWorkResultUI
    {
        public MiniGameAudio _AudioManager => MiniGameAudio.Instance;
    }

    public partial class HouseWorkTimer
    {
        public MiniGameAudio _AudioManager => MiniGameAudio.Instance;
    }

    public enum HouseGameStatus { None, Ready, Running, HelpRequest, End }

    // The state of the house work session (a chain of chores against the clock), driven by MiniGameManager
    public class HouseGameManager
    {
        public static HouseGameManager _instance;

        public static bool Exists => _instance != null;
        public static HouseGameManager Instance => _instance ??= new HouseGameManager();

        public HouseGameStatus Status;

        // The countdown is over: the chores start
        public void Start() => Status = HouseGameStatus.Running;

        // Before a session the guide (what house work does and costs) is shown
        public void ShowHouseGuideUI() => MiniGameManager.Instance?.ShowHouseWorkGuide();
    }

    // The household: the player runs the house, so vitality changes are never waived for a favourite member
    public class HouseManager
    {
        public static HouseManager Instance { get; } = new();
        public static event Action<CostAmountModifyData> OnVitalityModifyRequest;

        public bool IsLeader => true;
        public bool IsMostFriendliness => false;
        public bool IsMostAged => false;

        public static void RequestVitalityModify(CostAmountModifyData data) => OnVitalityModifyRequest?.Invoke(data);
    }
}
