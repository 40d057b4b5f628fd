/*
 * Defines a mission for Mio that asks for two squid, one onion and one radish plus two Atlantic
 * fish, and grants 30 base favor. CanSet and Activate both come from the same previous-mission
 * check. Its Play skips the shared mission flow and only awaits Complete.
 */
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Mission.HeroineNeedItemMission;
using SheetNames;
using UnityEngine;

namespace Obmelia.PlayScene.Mission
{
    public class MioSquidPorridgeMission : HeroineNeedItemMission.HeroineNeedItemMission, INeedFishMission
    {
        public new const MissionID PrevMission = MissionID.Mio_Kitchen_Bug;
        public const int NeedFavor = 30;
        public CharacterPatternID _patternID;

        public override string MissionName { get; } = TextDatabase.GetText(TextID.Mission_MioSquidPorridgeMission);
        public override CharacterID CharacterID => CharacterID.Mio;

        /// <summary>
        /// Expression-bodied, so each read builds a fresh list and edits to a returned list do not
        /// reach later reads, unlike NeedFishDatas, which is built once per instance.
        /// </summary>
        public override System.Collections.Generic.List<NeedItemData> NeedItems => new()
        {
            new NeedItemData() { ItemID = ItemID.Squid, Count = 2 },
            new NeedItemData() { ItemID = ItemID.Onion, Count = 1 },
            new NeedItemData() { ItemID = ItemID.Radish, Count = 1 }
        };

        public System.Collections.Generic.List<NeedFishData> NeedFishDatas { get; } = new()
        {
            new(FishID.Atlantic, 2)
        };

        public override int BaseIncreaseFavor => 30;
        public override EventID StartEvent => EventID.Mission_Mio_SquidPorridge_Start;

        public override EventID EndEvent => EventID.Mission_Mio_SquidPorridge_End;
        /// <summary>
        /// CanSet and Activate call the same check.
        /// </summary>
        public override bool CanSet => IsPrevMissionCompleted();
        public override bool Activate() => IsPrevMissionCompleted();


        public override async UniTask Play()
        {
            await Complete();
        }


        public async UniTask WaitDelay()
        {
            await UniTask.Delay(System.TimeSpan.FromSeconds(3.0f));
        }
    }
}
