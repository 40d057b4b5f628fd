/*
 * Mission hidden from the mission UI that plays the Obmelia shrine talk event, runs the base play
 * step, and then ties a talk callback to one party member. Talking to that member starts the
 * heroine talk. Activation succeeds, while deactivation reports false.
 */
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Mission
{
    public class TreasureStart : TreasureMission, INoShowInMissionUI
    {
        public override MissionSummaryData SummaryData
        {
            get { return _summaryData; }
        }
        public override bool CanSet { get { return false; } }
        public MissionSummaryData _summaryData;

        public override bool Activate()
        {
            return true;
        }

        public override bool Deactivate()
        {
            return false;
        }

        public override async UniTask Play()
        {
            await GameSystem.Instance.EventViewerManager.Play(EventID.Mission_Treasure_Talk_About_Obmelia_Shrine);
            await base.Play();
            try
            {
                // Find picks the first party member that is not the main character. Any exception
                // from registration is caught and ignored.
                GameSystem.Instance.HeroineManager.RegisterEvent ( GameSystem.Instance.PartyManager.GetAllMember().Find (x => x != CharacterID.MainCharacter), OnTalkToPartyMember);
            }
            catch
            {
                ;
            }
        }
        public override async UniTask<bool> Complete()
        {
            return true;
        }

        public void OnTalkToPartyMember()
        {
            GameSystem.Instance.HeroineManager.StartTalk();
        }
    }
}
