using System.Linq;

namespace Obmelia.PlayScene.Home
{
    // The home's fifth housework mission (Mission_5): water Takane's pot, clean the second floor, fix the fox statue.
    // An objective counts when the mini-game played for it was cleared; all three move the mission on.
    public class HomeMission
    {
        public int Index = 5;
        public readonly HomeObjective XXObjective = new();
        public readonly HomeObjective CleanSecondFloorObjective = new();
        public readonly HomeObjective FixFoxStatueObjective = new();

        public bool IsSuccess() => new[] { XXObjective, CleanSecondFloorObjective, FixFoxStatueObjective }.All(o => o.IsCompleted);

        public void OnCompletedWateringSun()
        {
            if (!Complete(XXObjective)) return;
            PublicDataModel.instance.UserData.Home[RoomID.TakaneRoom].Spots[SpotID.Pot].Interactable = false;
        }

        public void OnCompletedCleanSecondFloor() => Complete(CleanSecondFloorObjective);

        public void OnCompletedFixFoxStatuary() => Complete(FixFoxStatueObjective);

        bool Complete(HomeObjective objective)
        {
            var game = EnvironmentManager.instance != null ? EnvironmentManager.instance.ActiveMiniGame : null;
            if (game == null || !game.IsClear) return false;
            objective.IsCompleted = true;
            if (IsSuccess() && Index == 5)
            {
                Index++;
                EventManager.Notify(EventKey.OnCompletedGamewMinuteCount, MissionID.Mission_5);
            }
            return true;
        }
    }
}
