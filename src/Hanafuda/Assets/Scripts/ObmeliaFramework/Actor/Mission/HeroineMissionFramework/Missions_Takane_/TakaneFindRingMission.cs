/*
 * Takane mission that spreads shining objects one per dungeon sector and inspects them through
 * narration events, some of which end in an optional purchase costing 500 money. Activate, allowed
 * at favor 50, boots SetCount (20) objects for Takane, resets the cancellation source and blocks
 * normal mission boots. Deactivate is refused while any object is still available and clears them
 * when allowed. Clicks and item use look for a controlled object that passes a NeedItems match
 * plus IsInRange, which can only succeed while the pending mission is Takane_Mackerel_Rice.
 * Complete reports done once no objects remain available.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Manager;
using HeroineID = Obmelia.CharacterID;
using UnityEngine;

namespace Obmelia.PlayScene.Mission.HeroineShiningObjectMission
{
    public partial class TakaneFindRingMission : HeroineShiningObjectMission
    {
        public CharacterPatternID _patternID;
        public const MissionID PrevMission = MissionID.Takane_Mackerel_Rice;
        public const int NeedFavor = 50;

        public string MissionName => "僕たっぷりのミッション";
        
        public override CharacterID CharacterID => CharacterID.Takane;
        /// <summary>
        /// One entry per dungeon sector, each with SpotID.None; for example, 3 sectors give
        /// (None,0), (None,1), (None,2).
        /// </summary>
        public override List<(SpotID spot, int sector)> ShiningObjectSpotSectors
        {
            get
            {
                var sectorCount = OwnerScene.Dungeon.SectorCount;
                var result = new List<(SpotID spot, int sector)>();
                for (var sector = 0; sector < sectorCount; sector++)
                {
                    result.Add((SpotID.None, sector));
                }
                return result;
            }
        }
        public override int SetCount => 20;
        public List<HeroineNeedItemMission.NeedItemData> NeedItems { get; } = new List<HeroineNeedItemMission.NeedItemData>();
        
        /// <summary>
        /// Easy gives 5, Normal 10 and Hard 20; any other difficulty throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public override int BaseIncreaseFavor
        {
            get
            {
                switch (DifficultyHandler.Difficulty)
                {
                    case MissionDifficulty.Easy:
                        return 5;

                    case MissionDifficulty.Normal:
                        return 10;

                    case MissionDifficulty.Hard:
                        return 20;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        public override EventID StartEvent => EventID.ObmeliaMenu_C11;
        public override EventID EndEvent => EventID.ObmeliaMenu_C11End;

        public override bool CanSet => OwnerScene.HeroineController.GetHeroine(HeroineID.Takane).Favor >= NeedFavor;

        public override bool Activate()
        {
            if (!CanSet)
                return false;

            OwnerScene.ShiningObjectController.BootShiningObject(CharacterID, SetCount);
            _cts?.Cancel();
            _cts?.Dispose();
            _cts = new System.Threading.CancellationTokenSource();
            InitDifficulty();
            UpdateSummaryData();

            //ミッション追加ボタンは無効化
            OwnerScene.MissionController.NormalMissionBootsEnable = false;

            return true;
        }

        /// <summary>
        /// Starts DetectComplete in the background on a fresh token. The task is discarded, so
        /// nothing here awaits its result.
        /// </summary>
        public override void StartDetectComplete()
        {
            _cts = new System.Threading.CancellationTokenSource();
            _ = DetectComplete(_cts.Token);
        }

        public override void UpdateSummaryData()
        {
            // Shows the available objects over SetCount, for example (7/20), plus the NeedItems
            // count, each value wrapped in literal $ characters.
            _summaryData = new MissionSummaryData($"${MissionName}$ (${OwnerScene.ShiningObjectController.GetAvailableCount()}$/${SetCount}$) 残り所持品 × ${NeedItems.Count}$");
        }

        public override bool Deactivate()
        {
            // While any shining object is still available, deactivation is refused. Otherwise
            // Takane's objects are cleared, the token is cancelled and normal mission boots are
            // re-enabled.
            if (0 < OwnerScene.ShiningObjectController.GetAvailableCount())
            {
                return false;
            }
            
            base.Deactivate();
            OwnerScene.ShiningObjectController.ClearShiningObject(CharacterID);
            _cts?.Cancel();
            UpdateSummaryData();

            //ミッション追加ボタンを有効化
            OwnerScene.MissionController.NormalMissionBootsEnable = true;

            return true;
        }

        public override void SetClickFunction()
        {
            // An object qualifies when some NeedItems entry matches the selected goods item with
            // enough held, and IsInRange passes with the index of the first such entry. A match
            // opens InspectShiningObject; otherwise the Rewrite prompt is requested.
            var itemID = OwnerScene.BagController.Goods.Value.ItemID;
            var itemDatas = OwnerScene.BagController.ItemDatas;
            if (OwnerScene.ShiningObjectController.GetControllingShiningObject(CharacterID,
                item =>
                (NeedItems.Exists(needItem =>
                    needItem.ItemID == itemID &&
                    itemDatas[itemID].Amount >= needItem.Amount &&
                    IsInRange(item,(NeedItems.FindIndex(needItem => 
                        needItem.ItemID == itemID &&
                        itemDatas[itemID].Amount >= needItem.Amount)))))) != null)
            {
                InspectShiningObject();
                return;
            }
            
            _ = OwnerScene.ButtonPromptController.Request(PromptID.Rewrite);
        }

        public override UniTask<bool> Complete()
        {
            var isComplete = OwnerScene.ShiningObjectController.GetAvailableCount() <= 0;

            if (isComplete)
            {
                // ProgressGuide is async void, so it runs on unawaited and the result is returned
                // already completed.
                ProgressGuide();
            }

            return UniTask.FromResult(isComplete);
        }

        /// <summary>
        /// Uses the same object test as SetClickFunction. On a match it returns without further
        /// action; otherwise the What prompt is requested.
        /// </summary>
        public void UseItem(ItemID itemID)
        {
            var itemDatas = OwnerScene.BagController.ItemDatas;
            if (OwnerScene.ShiningObjectController.GetControllingShiningObject(CharacterID,
                item =>
                (NeedItems.Exists(needItem =>
                    needItem.ItemID == itemID &&
                    itemDatas[itemID].Amount >= needItem.Amount &&
                    IsInRange(item,(NeedItems.FindIndex(needItem =>
                        needItem.ItemID == itemID &&
                        itemDatas[itemID].Amount >= needItem.Amount)))))) != null)
                return;
            
            _ = OwnerScene.ButtonPromptController.Request(PromptID.What);
        }

        /// <summary>
        /// Returns false unless the pending mission is Takane_Mackerel_Rice. Otherwise it is true
        /// when the sector distance is below availableIndex. Example: object in sector 4, player in
        /// sector 2, index 3 gives 2 &lt; 3, so true. Index 0 never passes, because the distance is
        /// at least 0.
        /// </summary>
        public bool IsInRange(IShiningObject shiningObject, int availableIndex)
        {
            if (OwnerScene.MissionController.GetPendingMission().MissionID !=
                TakaneFindRingMission.PrevMission)
                return false;
            
            var distance = Mathf.Abs(shiningObject.Sector - ObmeliaManager.CurrentSector);
            var condition = new Conditional
                .Builder(new Conditional.Predicate(() => distance < availableIndex))
                .Build();
            Manager.ConditionalHandler.CheckConditional(condition);
            return Manager.ConditionalHandler.GetResult(condition);
        }

        /// <summary>
        /// Plays InStation_A31 to A35 for sectors 0 to 4, and any other sector throws. Info_S11
        /// follows, and the method stops if either event reports SettingError. If no NeedItems
        /// entry matches the selected item, amount and current spot, the object is received at
        /// once; otherwise a two-option dialog offers the purchase.
        /// </summary>
        public async void InspectShiningObject()
        {
            var scene = OwnerScene.ShiningObjectController.GetControllingShiningObject(CharacterID);
            var index = scene.Sector;
            
            var result = await OwnerScene.NarrationEventController.StartNarrationEventAsync(index switch
            {
                0 => EventID.InStation_A31,
                1 => EventID.InStation_A32,
                2 => EventID.InStation_A33,
                3 => EventID.InStation_A34,
                4 => EventID.InStation_A35,
                _ => throw new ArgumentOutOfRangeException()
            });
            if (result == NarrationSceneResult.SettingError)
            {
                return;
            }
            result = await OwnerScene.NarrationEventController.StartNarrationEventAsync(EventID.Info_S11);
            if (result == NarrationSceneResult.SettingError)
            {
                return;
            }

            var itemID = OwnerScene.BagController.Goods.Value.ItemID;
            var itemDatas = OwnerScene.BagController.ItemDatas;

            if (!NeedItems.Exists(needItem =>
                needItem.ItemID == itemID && 
                itemDatas[itemID].Amount >= needItem.Amount &&
                needItem.Spot == OwnerScene.CurrentSpot.SpotSceneData.SpotId))
            {
                scene.Receive();
                return;
            }

            var dialogParam = new OptionDialog.Parameter
            {
                TitleText = "コースターは500円になります",
                OptionTexts = new string[]
                {
                    "500円を支払う",
                    "払わない"
                },
                PointerActions = new Action[]
                {
                    async () =>
                    {
                        // InStation_B31 plays first. Only if it succeeds is the object received,
                        // one unit of the selected goods removed and 500 subtracted from money.
                        // The second option does nothing.
                        var result = await OwnerScene.NarrationEventController.StartNarrationEventAsync(EventID.InStation_B31);
                        if (result == NarrationSceneResult.SettingError)
                        {
                            return;
                        }
                        scene.Receive();
                        OwnerScene.BagController.RemoveItemByItemID(OwnerScene.BagController.Goods.Value.ItemID, 1);
                        OwnerScene.Condition.IncreaseAmountOfMoney(-500);
                    },
                    () =>
                    {
                        
                    }
                }
            };
            await OwnerScene.Dialog.OpenOptionDialogAsync(dialogParam);
        }

        /// <summary>
        /// Works like IsInRange but requires the distance to equal availableIndex exactly. It also
        /// logs the pending mission ID and the distance as warnings.
        /// </summary>
        public bool IsAtDistance(IShiningObject shiningObject, int availableIndex)
        {
            OwnerScene.MissionController.GetPendingMission().MissionID.LogWarning();
            if (OwnerScene.MissionController.GetPendingMission().MissionID !=
                TakaneFindRingMission.PrevMission)
                return false;
            
            var distance = Mathf.Abs(shiningObject.Sector - ObmeliaManager.CurrentSector);
            $"distance = {distance}".LogWarning();
            var condition = new Conditional
                .Builder(new Conditional.Predicate(() => distance == availableIndex))
                .Build();
            Manager.ConditionalHandler.CheckConditional(condition);
            return Manager.ConditionalHandler.GetResult(condition);
        }

        /// <summary>
        /// Takane-only guide step: waits for her guide to unlock and sets step 3. The happy
        /// expression plays only if the step still reads 3.
        /// </summary>
        public static async void ProgressGuide()
        {
            await UniTask.WaitUntil(() => !ActorGuideSystem.IsLocked(CharacterID.Takane));
            ActorGuideSystem.SetProgress(CharacterID.Takane, 3);
            GuideLog("Heroine", CharacterID.Takane.ToString(), "3");
            if (ActorGuideSystem.GetProgress(CharacterID.Takane) == 3)
            {
                await ActorGuideSystem.ChangeSpeakerExpressionWithVideo(
                    CharacterID.Takane, $"{CharacterID.Takane.GetCharacterName()}@hp_text", "Lecture_Happy", true);
            }
        }
    }
}
