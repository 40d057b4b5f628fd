/*
 * Treasure mission with no behavior of its own: activation and deactivation succeed and the
 * summary is left unchanged. Play returns at once without calling base.Play. LastTreasureMissionID
 * names Treasure_Fix_Ema as a constant.
 */
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Mission
{
    public class TreasureNotiEnd1 : TreasureMission
    {
        public override MissionSummaryData SummaryData
        {
            get { return _summaryData; }
        }
        public override bool CanSet { get { return false; } }
        public MissionSummaryData _summaryData;
        public const MissionID LastTreasureMissionID = MissionID.Treasure_Fix_Ema;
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
        }
    }
}
