/*
 * Defines a heroine mission in which Takane asks for one mackerel rice dish, and through
 * INeedFishMission it also lists two cold-water fish of Extreme size. It can be set only when
 * Takane's favor is at least 30 and the phone-call check against the TV mission passes. Activate
 * repeats only that phone-call check. Play starts a branch with a random pattern and returns at
 * once, and Complete defers to the base class.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using Obmelia.PlayScene.Global;
using static Obmelia.PlayScene.Heroine;
using Obmelia.PlayScene.Mission.Branch;
using Obmelia.PlayScene.Mission.HeroineNeedItemMission;

namespace Obmelia.PlayScene.Mission
{
    public class TakaneNeedMackerelRiceMission : HeroineNeedItemMission.HeroineNeedItemMission, INeedFishMission
    {
        public CharacterPatternID _patternID;
        /// <summary>
        /// The new modifier hides the base PrevMission constant, so code that reads PrevMission
        /// through a base-typed reference gets the base value, not this one.
        /// </summary>
        public new const MissionID PrevMission = MissionID.Takane_LivingRoom_TV;
        public const int NeedFavor = 30;

        public override string MissionName => TextDatabase.GetText("Mission.Takane_Mackerel_Rice");
        public override CharacterID CharacterID => CharacterID.Takane;

        /// <summary>
        /// Each read builds a new list, so callers never share one instance between reads.
        /// </summary>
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
            Manager.OwnerScene.HeroineController.GetHeroine(CharacterID).Favor >= NeedFavor && IsCanTakanePhoneCall(PrevMission);

        public override bool Activate()
        {
            return IsCanTakanePhoneCall(PrevMission);
        }

        public override UniTask Play()
        {
            // The branch is fire-and-forget, so Play completes before the branch finishes playing.
            new Branch.Branch(GetRandomPatternID()).Play().Forget();
            return UniTask.CompletedTask;
        }

        public override UniTask<bool> Complete()
        {
            return base.Complete();
        }
    }
}
