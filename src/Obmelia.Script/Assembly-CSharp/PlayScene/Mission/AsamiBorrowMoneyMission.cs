/*
 * Defines a value pair of fish kind and count, and a heroine mission that becomes available after
 * a previous mission is cleared and favor reaches a threshold. Activation has two paths, chosen by
 * comparing the convenience store's cash-on-delivery balance with the current debt item's price.
 * One path raises that balance and plays a preliminary dialogue that chains into the start event.
 * The other sends a negative cost change whose callbacks lower the balance and rewrite the summary
 * as a debt line. Completion consumes five sharks from the play log, plays the end event and only
 * then marks the mission complete.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Dialogue;
using Obmelia.PlayScene.Shop.ConvenienceStore;
using UnityEngine;

namespace Obmelia.PlayScene.Mission
{
    public partial struct NeedFishData
    {
        public readonly FishID _fishID;
        public readonly FishID FishID { get => _fishID; }
        
        public readonly int _amount;
        public readonly int Amount { get => _amount; }

        /// <summary>
        /// Immutable pair of fish kind and required count; a default instance has an amount of 0.
        /// </summary>
        public NeedFishData(FishID fishID, int amount)
        {
            _fishID = fishID;
            _amount = amount;
        }
    }
    
    public class AsamiBorrowMoneyMission : MissionBase, IHeroineMission
    {
        public MissionSummaryData _summaryData;
        
        public const EventID StartEvent = EventID.Mission_Asami_Borrow_Money_Start;
        public const EventID EndEvent = EventID.Mission_Asami_Borrow_Money_End;

        /// <summary>
        /// Used both as the amount added to the store balance and, negated, as the cost change sent
        /// from the other branch.
        /// </summary>
        public const int NeedGold = 2000;
        /// <summary>
        /// Compared with "&lt;", so a favor of exactly 30 already passes.
        /// </summary>
        public const int NeedFavor = 30;

        public CharacterPatternID PatternID;
        public const MissionID PrevMission = MissionID.Asami_Galaxy_Star;
        
        public override Sprite TabIcon
        {
            get
            {
                return null;
            }
        }
        
        public override MissionSummaryData SummaryData { get => _summaryData; }

        public override RewardSlotData[] Rewards
        {
            get
            {
                return new RewardSlotData[]
                {
                    new RewardSlotData(ItemID.EtcLoveChoco, 1),
                    new RewardSlotData(ItemID.EtcNecklace, 1),
                };
            }
        }

        public string MissionName { get => "アサミイベント"; }
        public CharacterID CharacterID { get => CharacterID.Asami; }
        public int IncreaseFavor { get => 1; }
        public override string HalfBody { get => ImagePath.ASAMI_HALFBODY_294_347; }
        /// <summary>
        /// Checks run in order: already cleared, previous mission not cleared, favor below
        /// NeedFavor; any hit returns false. For example, favor 29 returns false.
        /// </summary>
        public override bool CanSet
        {
            get
            {
                if (MissionClear) return false;
                // PrevMission is a constant other than None, so this reduces to the clear check on
                // that mission.
                if (PrevMission != MissionID.None && !PlayLog.MissionClear(PrevMission)) return false;
                if (PlayLog.SubscribedData.GetFavor(CharacterID.Asami) < NeedFavor) return false;

                return true;
            }
        }

        /// <summary>
        /// Both branches end by returning true.
        /// </summary>
        public override bool Activate()
        {
            // Example: balance 0 against a price of 5000 takes this branch and leaves the balance
            // at 2000.
            if (ShopManager.Inst.ConvenienceStore._cashOnDeliveryAmount < ConvenienceStoreShop.GetDebtItem()._price)
            {
                ShopManager.Inst.ConvenienceStore._cashOnDeliveryAmount += NeedGold;

                // Subscribed before the dialogue runs so its completion can reach
                // StartGoldComplete, which removes the handler again.
                runws<StartGoldEvent>.ModifyEvent += StartGoldComplete;
                DialogueManager.Inst.ExecuteEvent(new StartGoldEvent(EventID.Mission_Asami_Borrow_Money_Prev)).Forget();
                return true;
            }
            else
            {
                // The same local function fills both callback slots, so whichever one is invoked
                // performs the same subtraction.
                void ac()
                {
                    ShopManager.Inst.ConvenienceStore._cashOnDeliveryAmount -= NeedGold;
                }

                RequestCostModify(new(-NeedGold, CommonData.OwnerID.Shop, CommonData.OwnerID.Player, ac, ac));
            }
            return true;
        }

        public void StartGoldComplete()
        {
            // Unsubscribing first keeps this handler to one run per subscription made in Activate.
            runws<StartGoldEvent>.ModifyEvent -= StartGoldComplete;
            DialogueManager.Inst.ExecuteEvent(StartEvent).Forget();
        }

        public override bool Deactivate()
        {
            return true;
        }

        public override void UpdateSummaryData()
        {
            _summaryData = new MissionSummaryData(HalfBody, MissionName, CharacterID, IncreaseFavor, Rewards, 0.05f);
        }

        public override async UniTask Play()
        {
            await DialogueManager.Inst.ExecuteEvent(StartEvent);
        }

        public override async UniTask<bool> Complete()
        {
            if (PlayLog.FishData.GetValueOrDefault(FishID.FishShark, 0) < 5)
            {
                DialogueManager.Inst.QueueEvent(new SimpleMessageEvent("もっとサメを釣ってこないと"));
                return false;
            }
            
            PlayLog.RemoveFish(FishID.FishShark, 5);
            await FinishMissionAsync();
            
            return true;
        }

        /// <summary>
        /// The summary is set at once from the amount before the change. UpdateDebtSummary is then
        /// attached to the end callback before the data is sent, so it can run again with the later
        /// amount.
        /// </summary>
        public void RequestCostModify(CostAmountModifyData data)
        {
            UpdateDebtSummary((int)data.BeforeCostAmount);
            data.ModifyEndCallback += UpdateDebtSummary;
            
            runws<CostAmountModifyData>.ModifyData(data);
        }

        /// <summary>
        /// Example: afterAmount 1500 gives the title "借金返済:1500G", a favor gain of 0, and the
        /// rewards passed through CommonUtil.
        /// </summary>
        public void UpdateDebtSummary(int afterAmount)
        {
            void ApplySummary()
            {
                _summaryData = new MissionSummaryData(ImagePath.ASAMI_HALFBODY_294_347, string.Format("借金返済:{0}G", afterAmount), CharacterID, 0, CommonUtil.GetCommonEditUseRewardSlotDatas(Rewards));
            }

            ApplySummary();
        }
        
        public async UniTask FinishMissionAsync()
        {
            // Awaiting the end event means the mission is marked complete only after that dialogue
            // finishes.
            await DialogueManager.Inst.ExecuteEvent(EndEvent);

            CompleteMission();
        }
    }
}
