/*
 * Item-requirement heroine mission for the same heroine that unlocks after the borrow-money
 * mission once favor reaches 50. Completion first checks every required fish count against the
 * play log, and only when all are met removes the items reported by CheckItems and the fish. After
 * that it plays the end dialogue and marks the mission complete.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Dialogue;
using Obmelia.PlayScene.Mission.HeroineNeedItemMission;
using UnityEngine;

namespace Obmelia.PlayScene.Mission
{
    public class AsamiClamChowderMission : HeroineNeedItemMission.HeroineNeedItemMission, INeedFishMission
    {
        public CharacterPatternID _patternID;
        public const MissionID PrevMission = MissionID.Asami_Borrow_Money;
        public const int NeedFavor = 50;
        
        public override string MissionName { get => "今を生きる"; }
        public override CharacterID CharacterID { get => CharacterID.Asami; }
        /// <summary>
        /// Each access builds a new list; Complete uses these item requirements through the base
        /// class's CheckItems.
        /// </summary>
        public override List<NeedItemData> NeedItems { get => new List<NeedItemData>(){new NeedItemData(ItemID.FishClam, 6)}; }
        public List<NeedFishData> NeedFishDatas
        {
            get => new List<NeedFishData>()
            {
                new NeedFishData(FishID.FishClam, 8)
            };
        }
        public override RewardSlotData[] Rewards
        {
            get
            {
                return new RewardSlotData[]
                {
                    new RewardSlotData(ItemID.EtcLoveChoco, 2),
                    new RewardSlotData(ItemID.EtcNecklace, 1),
                    new RewardSlotData(ItemID.LookClamLadyLook, 1),
                };
            }
        }

        /// <summary>
        /// Overrides the favor gain defined by the base mission.
        /// </summary>
        public override int BaseIncreaseFavor { get => 5; }
        public override EventID StartEvent { get => EventID.Mission_Asami_Clam_Chowder_Start; }
        public override EventID EndEvent { get => EventID.Mission_Asami_Clam_Chowder_End; }

        public override bool CanSet
        {
            get
            {
                if (MissionClear) return false;
                if (PrevMission != MissionID.None && !PlayLog.MissionClear(PrevMission)) return false;
                if (PlayLog.SubscribedData.GetFavor(CharacterID.Asami) < NeedFavor) return false;

                return true;
            }
        }

        /// <summary>
        /// No side effects; activation always reports success.
        /// </summary>
        public override bool Activate()
        {
            return true;
        }

        public override async UniTask Play()
        {
            await DialogueManager.Inst.ExecuteEvent(StartEvent);
        }

        /// <summary>
        /// All fish counts are checked before anything is removed, so a shortfall leaves the play
        /// log unchanged. For example, 7 clams against a need of 8 queues the message and returns
        /// false.
        /// </summary>
        public override async UniTask<bool> Complete()
        {
            foreach (var needFishData in NeedFishDatas)
            {
                // GetValueOrDefault yields 0 for a fish kind with no entry, so a missing key
                // counts as having none.
                if (needFishData.Amount > PlayLog.FishData.GetValueOrDefault(needFishData.FishID))
                {
                    DialogueManager.Inst.QueueEvent(new SimpleMessageEvent("足りないよゥ"));
                    return false;
                }
            }

            // Each entry from CheckItems is removed by its item and subCount before the fish are
            // removed.
            CheckItems().ForEach(needItem => PlayLog.RemoveItem(needItem.item, needItem.subCount));
            foreach (var needFishData in NeedFishDatas)
            {
                PlayLog.RemoveFish(needFishData.FishID, needFishData.Amount);
            }

            // Completion is recorded only after the end dialogue has been awaited.
            await DialogueManager.Inst.ExecuteEvent(EndEvent);

            CompleteMission();
            return true;
        }
    }
}
