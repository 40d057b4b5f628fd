using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Mission
{
    // Asami's first request (AsamiBorrowMoneyMission.PrevMission): the galaxy star of her room (AsamiRoomGalaxyStar, played
    // at night) played through. Her start scene (AsamiGalaxyStarStart) opens it; the game's end completes it as Mio's kitchen
    // bug does (MioKitchenBugMission.OnMiniGameEnd), with her end scene (AsamiGalaxyStarEnd). Nothing names a mission or favour before it.
    public class AsamiGalaxyStarMission : MissionBase, IHeroineMission
    {
        public MissionSummaryData _summaryData;

        public const EventID StartEvent = EventID.Mission_Asami_Galaxy_Star_Start;
        public const EventID EndEvent = EventID.Mission_Asami_Galaxy_Star_End;

        public const MissionID PrevMission = MissionID.None;
        public const MiniGameID MiniGameID = Obmelia.MiniGameID.AsamiRoomGalaxyStar;

        public override MissionSummaryData SummaryData { get => _summaryData; }

        public string MissionName { get => TextDatabase.GetText($"Mission.{MissionID.Asami_Galaxy_Star}"); }
        public CharacterID CharacterID { get => CharacterID.Asami; }
        public int IncreaseFavor { get => 0; }

        public override bool CanSet
        {
            get
            {
                if (MissionClear) return false;
                if (PrevMission != MissionID.None && !PlayLog.MissionClear(PrevMission)) return false;

                return true;
            }
        }

        public override bool Activate()
        {
            MiniGameManager.Instance.OnMiniGameEnd += OnMiniGameEnd;
            return true;
        }

        public override bool Deactivate()
        {
            MiniGameManager.Instance.OnMiniGameEnd -= OnMiniGameEnd;
            return true;
        }

        public override void UpdateSummaryData()
        {
            _summaryData = new MissionSummaryData(HalfBody, MissionName, CharacterID, IncreaseFavor, Rewards);
        }

        public override async UniTask Play()
        {
            await DialogueManager.Inst.ExecuteEvent(StartEvent);
        }

        public override async UniTask<bool> Complete()
        {
            if (!MiniGameManager.Instance.IsPassing(MiniGameID)) return false;

            await DialogueManager.Inst.ExecuteEvent(EndEvent);
            CompleteMission();
            return true;
        }

        // The galaxy star played through: the mission ends
        public void OnMiniGameEnd(MiniGameID miniGameID)
        {
            if (miniGameID == MiniGameID) MissionManager.Instance.EndMission(_id);
        }
    }
}
