/*
 * Defines Takane's fishbowl mission: it needs one ruby and one ghost fish, and its base favor
 * equals NeedFavor (70). CanSet and Activate both come from IsCanTakanePhoneCall, given this
 * class's own PrevMission, which hides the inherited one. Play only awaits Complete.
 */
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Mission.HeroineNeedItemMission;
using System.Collections.Generic;

namespace Obmelia.PlayScene.Mission
{
    public class TakaneFishBowlMission : HeroineNeedItemMission.HeroineNeedItemMission, INeedFishMission
    {
        public new const MissionID PrevMission = MissionID.Takane_Find_Ring;
        public const int NeedFavor = 70;
        public CharacterPatternID _patternID;

        public override string MissionName { get; } = TextDatabase.GetText(TextID.Mission_TakaneFishbowlMission);
        public override CharacterID CharacterID => CharacterID.Takane;


        /// <summary>
        /// Rebuilt on every read, while NeedFishDatas is created once per instance.
        /// </summary>
        public override List<NeedItemData> NeedItems => new()
        {
            new NeedItemData() { ItemID = ItemID.Ruby, Count = 1 },
        };

        public List<NeedFishData> NeedFishDatas { get; } = new()
        {
            new(FishID.Ghost, 1)
        };

        public override int BaseIncreaseFavor => NeedFavor;
        public override EventID StartEvent => EventID.Mission_Takane_FishBowl_Start;

        public override EventID EndEvent => EventID.Mission_Takane_Fishbowl_End;
        /// <summary>
        /// Passing PrevMission explicitly makes the call use the ring mission named here, not the
        /// base value.
        /// </summary>
        public override bool CanSet => IsCanTakanePhoneCall(PrevMission);
        public override async UniTask Play()
        {
            await Complete();

        }

        public override bool Activate() => IsCanTakanePhoneCall(PrevMission);
    }
}
