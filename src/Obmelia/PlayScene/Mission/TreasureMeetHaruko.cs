/*
 * Treasure mission with no conditions: activation and deactivation always succeed. Playing it runs
 * the shared MissionBase play step and then the Mission_Treasure_Meet_Haruko event.
 */
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Mission
{
    public class TreasureMeetHaruko : TreasureMission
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
            return true;
        }
        public override void UpdateSummaryData()
        {
        }
        public override async UniTask Play()
        {
            await base.Play();
            // Awaited after base.Play, so the event starts only once the base step has finished.
            await GameSystem.Instance.EventViewerManager.Play(EventID.Mission_Treasure_Meet_Haruko);
        }
        public override async UniTask<bool> Complete()
        {
            return true;
        }
    }
}
