/*
 * Defines an item-requirement record and a base heroine mission that is finished by handing items
 * over. Activate is allowed once the heroine's favor reaches 50; it resets the cancellation
 * source, sets difficulty and blocks normal mission boots. StartDetectItemComplete then runs
 * DetectItemComplete in the background. GiveItem removes delivered items from the bag, and
 * Deactivate is refused while RemainingItems is not empty. Complete also requires HasNeededFish
 * before finishing and advancing the heroine's guide to step 3.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Manager;
using UnityEngine;

namespace Obmelia.PlayScene.Mission.HeroineNeedItemMission
{
    public partial struct NeedItemData
    {
        public ItemID ItemID;
        public int Amount;
        public SpotID Spot;
        public int Sector;
        
        /// <summary>
        /// When no location is given, Spot defaults to SpotID.None and Sector to -1.
        /// </summary>
        public NeedItemData(ItemID itemID, int amount, SpotID spot = SpotID.None, int sector = -1)
        {
            this.ItemID = itemID;
            this.Amount = amount;
            this.Spot = spot;
            this.Sector = sector;
        }
    }
    
    public abstract partial class HeroineNeedItemMission : MissionBase, IHeroineMission
    {
        public MissionSummaryData _summaryData;
        
        public override Sprite TabIcon => OwnerScene.MissionController.DeActivatedIcon.Value;
        public override MissionSummaryData SummaryData => _summaryData;
        public override RewardSlotData[] Rewards => null;

        public int IncreaseFavor => Manager.DifficultyHandler.CalcurateFavor(BaseIncreaseFavor);
        
        public override string HalfBody => $"{CharacterID.ToString()}@ms_1@0@0";
        public abstract string MissionName { get; }
        public abstract CharacterID CharacterID { get; }
        public abstract List<NeedItemData> NeedItems { get; }
        public abstract int BaseIncreaseFavor { get; }
        public abstract EventID StartEvent { get; }
        public abstract EventID EndEvent { get; }
        
        public override bool CanSet => OwnerScene.HeroineController.GetHeroine(CharacterID).Favor >= 50;

        public override bool Activate()
        {
            if (!CanSet)
                return false;
            
            // Any earlier token is cancelled and disposed before being replaced, so background
            // checks from a previous activation are told to stop.
            _cts?.Cancel();
            _cts?.Dispose();
            _cts = new System.Threading.CancellationTokenSource();
            InitDifficulty();
            UpdateSummaryData();

            OwnerScene.MissionController.NormalMissionBootsEnable = false;

            return true;
        }

        public void StartDetectItemComplete()
        {
            _cts = new System.Threading.CancellationTokenSource();
            _ = DetectItemComplete(_cts.Token);
        }


        public override bool Deactivate()
        {
            if (0 < RemainingItems.Count)
            {
                return false;
            }
            
            base.Deactivate();
            _cts?.Cancel();
            UpdateSummaryData();

            OwnerScene.MissionController.NormalMissionBootsEnable = true;

            return true;
        }

        public override void UpdateSummaryData()
        {
            // The interpolation puts a literal $ before and after both the mission name and the
            // remaining-item count.
            _summaryData = new MissionSummaryData($"${MissionName}$ 残り所持品 × ${RemainingItems.Count}$");
        }

        public override async UniTask Play()
        {
            OwnerScene.EventController.StartEvent(StartEvent);
            await OwnerScene.RoughName.ProgressMessageReading(
                $"ヒロインミッション「{MissionName}」を\nアクティベートしました");
            await OwnerScene.Home.ShowOutgoingNoti.Show("ライナミッションを管理\nします < 気になるリスト", 1f);
        }

        public override async UniTask<bool> Complete()
        {
            var isComplete = RemainingItems.Count <= 0 && HasNeededFish();
            if (isComplete)
            {
                // The guide update is started without awaiting, so it runs alongside FinishAsync.
                ProgressGuide().Forget();
                await FinishAsync();
            }
            return isComplete;
        }

        public void GiveItem(ItemID itemID)
        {
            var itemDatas = OwnerScene.BagController.ItemDatas;
            // Exists and Find use the same predicate, so the amount removed is that of the first
            // remaining entry for this item whose need the bag covers. Example: with 3 needed and
            // 5 held, 3 are removed and Delivered is called. With only 2 held, the What prompt is
            // shown instead.
            if (RemainingItems.Exists(needItem =>
                needItem.ItemID == itemID && itemDatas[itemID].Amount >= needItem.Amount))
            {
                _ = OwnerScene.BagController.RemoveItemByItemID(itemID, 
                    RemainingItems.Find(needItem => 
                        needItem.ItemID == itemID && itemDatas[itemID].Amount >= needItem.Amount).Amount);
                Delivered(itemID);
                return;
            }
            
            _ = OwnerScene.ButtonPromptController.Request(PromptID.What);
        }
        
        public async UniTask ProgressGuide()
        {
            // Waits for the character's guide to unlock and sets step 3. The happy expression
            // plays only if reading the step back still gives 3.
            await UniTask.WaitUntil(() => !ActorGuideSystem.IsLocked(CharacterID));
            ActorGuideSystem.SetProgress(CharacterID, 3);
            GuideLog("Heroine", CharacterID.ToString(), "3");
            if (ActorGuideSystem.GetProgress(CharacterID) == 3)
            {
                await ActorGuideSystem.ChangeSpeakerExpressionWithVideo(
                    CharacterID, $"{CharacterID.GetCharacterName()}@hp_text", "Lecture_Happy", true);
            }
        }
    }
}
