using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using ValvoMex.PlayScene;
using ValvoMex.PlayScene.Dialogue;
using Obmelia.PlayScene.FishingPoint;
using Obmelia.PlayScene.Global;
using static Obmelia.PlayScene.Heroine;
using Obmelia.PlayScene.Mission.Branch;
using Obmelia.PlayScene.Mission.HeroineNeedItemMission;
using Obmelia.PlayScene.Mission.Reward;
using Obmelia.PlayScene.Mission.Talk;
using Obmelia.PlayScene.Player.Action;

namespace Obmelia.PlayScene.Mission
{
    public class TakaneNeedMackerelRiceMission : HeroineNeedItemMission.HeroineNeedItemMission, INeedFishMission
    {
        public CharacterPatternID _patternID;
        public const MissionID PrevMission = MissionID.Takane_LivingRoom_TV;
        public const int NeedFavor = 30;

        public override string MissionName => MissionConst.TakaneNeedMackerelRice;
        public override CharacterID CharacterID => CharacterID.Takane;

        public override List<NeedItemData> NeedItems => new()
        {
            new NeedItemData(
                ItemID.MackerelRice, CharacterPatternID.TakaneNeedMackerelRiceMission_NormalMackerelRice, 1)
        };

        public List<NeedFishData> NeedFishDatas => new()
        {
            new NeedFishData(FishID.Mackerel.GetColdWaterFishID(), FishSize.Extreme),
            new NeedFishData(FishID.Blackfish.GetColdWaterFishID(), FishSize.Extreme)
        };

        public override RewardSlotData[] Rewards => new[]
        {
            new RewardSlotData { RewardID = CharacterID.Takane.LetterID() },
        };

        public override int BaseIncreaseFavor => NeedFavor;
        public override EventID StartEvent => EventID.TakaneNeedMackerelRiceMission_Start;
        public override EventID EndEvent => EventID.TakaneNeedMackerelRiceMission_End;

        public override bool CanSet => 
            heroine.CurFavor >= NeedFavor && heroine.MissionPossiblities.HasTag(MissionCategoryID.NeedFish);

        public override bool Activate()
        {
            return InputedCameraManager.instance.EnterTakaneKitchen();
        }

        public override UniTask Play()
        {
            new Branch.Branch(GetRandomPatternID()).Play().Forget();
            return UniTask.CompletedTask;
        }

        public override UniTask<bool> Complete()
        {
            return UniTask.FromResult(true);
        }
    }
}
