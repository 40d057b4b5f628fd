/*
 * Runs Takane's living-room TV mission. It claims stocked sparkle objects at listed spot/sector
 * pairs, turns each into a clickable item pickup, watches the FixTV mini-game, and plays a
 * design-mode scenario before completing. StartDetectGetItem fills OnStockShiningObjects first;
 * SetShiningObjectAvailable then adds the CanvasGroup and item image that the show and fade
 * methods read. ResetShiningObject and ResetMiniGame undo this setup. IsCompleted is shared state:
 * once Complete sets it, the click handlers and the mini-game callback stop acting.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GPM.View;
using Obmelia.PlayScene.Mission.HeroineNeedItemMission;
using Obmelia.SaveData;
using Sirenix.OdinInspector;
using SheetNames;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ShiningObjectEntity = Obmelia.PlayScene.ShiningObjectBase;

namespace Obmelia.PlayScene.Mission
{
    public partial class TakaneLivingRoomTVMission : MissionBase, IHeroineMission
    {
        public MissionSummaryData _summaryData;
        public const EventID StartEvent = EventID.Mission_Takane_LivingRoomTV_Start;
        public const EventID EndEvent = EventID.Mission_Takane_LivingRoomTV_End;
        public const int SetCount = 10;
        public const int NeedFavor = 10;
        public CharacterPatternID PatternID;
        public const MiniGameID MiniGameID = Obmelia.MiniGameID.FixTV;
        /// <summary>
        /// Ordered (spot, sector) pairs. StartDetectGetItem claims objects in this order, and the
        /// IsMatch helpers index into this list, so their availableIndex must be below its count.
        /// </summary>
        public readonly List<(SpotID situation, int sector)> ShiningObjectSpotSectors = new();

        /// <summary>
        /// Loads the broken-TV icon until the FixTV mini-game is passed, then the working-TV icon;
        /// the asset is loaded on every read.
        /// </summary>
        public override Sprite TabIcon =>
            !MiniGameManager.Instance.IsPassing(MiniGameID) ?
                $"Images/Tab/{CharacterID.Takane.GetCharacterString()}_{TabID.TVBroken.GetTabIconString()}".LoadAsset<Sprite>()
                : $"Images/Tab/{CharacterID.Takane.GetCharacterString()}_{TabID.TV.GetTabIconString()}".LoadAsset<Sprite>();
        public override MissionSummaryData SummaryData => _summaryData;
        public override RewardSlotData[] Rewards => new[]
        {
            new RewardSlotData {ID = ItemID.Diamond, Count = 1, IsFavor = true},
            new RewardSlotData { ID = ItemID.Gold, Count = 5000},
            new RewardSlotData { ID = ItemID.Silver, Count = 5000},
            new RewardSlotData { ID = ItemID.Copper, Count = 5000},
            new RewardSlotData { ID = ItemID.Copper, Count = 5000},
        };
        public override string HalfBody => MissionDTO.GetHalfBody(_id);

        public override bool CanSet => IsCanTakanePhoneCall(PrevMission);

        public CharacterID CharacterID => MissionDTO.GetCharacterID(_id);
        public string MissionName { get; } = TextDatabase.GetText(TextID.Mission_TakaneLivingRoomTVMission);
        /// <summary>
        /// Fixed at construction to NeedFavor, 10.
        /// </summary>
        public int IncreaseFavor { get; } = NeedFavor;
        public List<DialogueData> DoingDialogueDatas { get; } = new();

        public List<IShiningObject> OnStockShiningObjects { get; } = new();
        /// <summary>
        /// A new list on every read; the three coins carry IsRequireAll while Resin does not.
        /// </summary>
        public List<HeroineNeedItemMission.NeedItemData> NeedItems => new()
        {
            new() { ItemID = ItemID.Resin, Count = 5 },
            new() { ItemID = ItemID.Gold, Count = 1, IsRequireAll = true },
            new() { ItemID = ItemID.Silver, Count = 1, IsRequireAll = true },
            new() { ItemID = ItemID.Copper, Count = 1, IsRequireAll = true }
        };
        public override bool Activate()
        {
            if (IsCanTakanePhoneCall(PrevMission))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// For each pair, takes the first stocked object at that spot and sector, and skips pairs
        /// that have none. A claimed object is made unavailable and given a click that, while the
        /// mission is open, reveals every claimed object up to and including itself. For example,
        /// the third one claimed calls ShowShiningObjects(3), which shows indices 0 to 2.
        /// </summary>
        public void StartDetectGetItem()
        {
            for (int i = 0; i < ShiningObjectSpotSectors.Count; i++)
            {
                var spotSector = ShiningObjectSpotSectors[i];
                var shiningObject = ShiningObjectHandler.OnStockShiningObjects(spotSector.situation, spotSector.sector).FirstOrDefault();
                if (shiningObject != null)
                {
                    OnStockShiningObjects.Add(shiningObject);
                    ShiningObjectHandler.SetAvailable(shiningObject, false);
                    ShiningObjectHandler.SetClickFunction(shiningObject, () =>
                        {
                            if (!IsCompleted) ShowShiningObjects(OnStockShiningObjects.IndexOf(shiningObject) + 1);
                            return !IsCompleted;
                        });
                }
            }
        }

        public void SetShiningObjectAvailable()
        {
            // every sparkle of a spot hides one of the items Takane needs
            var items = NeedItems;
            // Every distinct spot gets the same item list in NeedItems order; the float count is
            // carried along, but only itemID is read below.
            var spotItem = OnStockShiningObjects.Select(o => o.SpotID).Distinct()
                .ToDictionary(spot => spot, spot => items.Select(n => (itemID: n.ItemID, reward: (float)n.Count)).ToList());


            foreach (var shiningObject in OnStockShiningObjects)
            {
                var spot = shiningObject.SpotID;
                var onSetShiningObjectItems = spotItem[spot];
                // The index is the object's position across all claimed objects, not within its
                // spot, wrapped by the list size. With four needed items, the fifth object (index
                // 4) gets Resin and the sixth gets Gold.
                var nearestItem = onSetShiningObjectItems[OnStockShiningObjects.IndexOf(shiningObject) % onSetShiningObjectItems.Count];
                var gameObject = shiningObject as ShiningObjectEntity;
                var child = gameObject.transform.GetChild(0).gameObject;

                // The show and fade methods look up this CanvasGroup on the first child, so this
                // step must come before them.
                child.AddComponent<CanvasGroup>().alpha = 1;
                child.GetComponent<Image>().sprite = DataManager.ItemData.TryGetValue(nearestItem.itemID, out var data) ? data.Sprite : null;
                // Replaces the reveal click set in StartDetectGetItem.
                ShiningObjectHandler.SetClickFunction(shiningObject, () => OnShiningItemClicked(nearestItem.itemID));
            }
        }

        public void SetMiniGameAvailable()
        {
            ObserveMiniGame(MiniGameID);
        }

        public void StartDetectMiniGameComplete()
        {
            DetectMiniGameComplete();
        }


        /// <summary>
        /// Returns true whatever the base reports; Map is sent only when the base call returns
        /// true.
        /// </summary>
        public override bool Deactivate()
        {
            if (base.Deactivate())
            {
                CFlowEvent.Send(Map());
            }
            return true;
        }

        public void ResetShiningObject()
        {
            // Only objects that are ShiningObjectBase components are destroyed. Unity destroys
            // them at the end of the frame, while the list is cleared at once.
            foreach (var item in OnStockShiningObjects)
            {
                if (item is ShiningObjectEntity shiningObj)
                {
                    UnityEngine.Object.Destroy(shiningObj.gameObject);
                }
            }
            OnStockShiningObjects.Clear();
        }

        public void ResetMiniGame()
        {
            // Skipped when the manager has no entry for FixTV.
            if (MiniGameManager.Instance._miniGames.ContainsKey(MiniGameID))
            {
                MiniGameManager.Instance.SetAvailable(MiniGameID, true);
            }
        }

        public override void UpdateSummaryData()
        {
            // Unlike the base, resolves MissionName instead of the stored summary text.
            SummaryData.SummaryText = TextDatabase.GetText(MissionName);
            SummaryData.ImageSprite = TabIcon;
        }

        public override async UniTask Play()
        {

            var model = SpotMap.LivingRoomID.GetModel();
            // FindLast picks the last entity at DetailedFuseBox3 tied to this mission; it stays
            // active only while the scenario runs.
            var brokenEntity = model.ShiningObjectEnvironmentEntities.FindLast(entity => entity.MissionID == MissionID.Takane_LivingRoomTV && entity.SpotID == SpotID.DetailedFuseBox3);
            brokenEntity.gameObject.SetActive(true);


            await DesignModeScenario.Execute(DesignModeScenarioID.Scenario_Play_Mission_Takane_LivingRoomTV);

            foreach (var item in OnStockShiningObjects)
            {
                var gameObject = item as ShiningObjectEntity;
                var canvasGroup = gameObject.transform.GetChild(0).gameObject.GetComponent<CanvasGroup>();

                DOTween.Kill(canvasGroup);
                // A zero-length fade hides each sparkle's child at once, and killing first stops a
                // running show tween from undoing it.
                await canvasGroup.DOFade(0, 0f);
            }
            brokenEntity.gameObject.SetActive(false);
            await Complete();
        }
        public virtual async UniTask DoingTalk()
        {
            await DialogueManager.TalkAreaDialogue(DoingDialogueDatas);
        }

        /// <summary>
        /// Completes synchronously; once IsCompleted is set, the click handlers and the mini-game
        /// callback stop acting.
        /// </summary>
        public override UniTask<bool> Complete()
        {
            IsCompleted = true;

            return UniTask.FromResult(IsCompleted);
        }


        /// <summary>
        /// Fades in the first shiningObjectCount claimed objects over 0.1 seconds, so the count
        /// must not exceed OnStockShiningObjects.Count. Running tweens on each group are killed
        /// first so an earlier fade does not fight this one. The dialogue starts without being
        /// awaited.
        /// </summary>
        public void ShowShiningObjects(int shiningObjectCount)
        {
            for (var i = 0; i < shiningObjectCount; i++)
            {
                var shiningObject = OnStockShiningObjects[i];
                var gameObject = shiningObject as ShiningObjectEntity;
                var canvasGroup = gameObject.transform.GetChild(0).gameObject.GetComponent<CanvasGroup>();

                DOTween.Kill(canvasGroup);
                canvasGroup.DOFade(1, 0.1f);
            }
            DoingTalk().Forget();
        }


        public void ShowAllShiningObjects()
        {
            OnStockShiningObjects.ForEach(shiningObject =>
            {
                var gameObject = shiningObject as ShiningObjectEntity;
                var canvasGroup = gameObject.transform.GetChild(0).gameObject.GetComponent<CanvasGroup>();

                DOTween.Kill(canvasGroup);
                canvasGroup.DOFade(1, 0.1f);
            });
            DoingTalk().Forget();
        }


        public bool OnShiningItemClicked(ItemID itemID)
        {
            // the item of a sparkle is found: it goes to the bag
            if (ItemManager.Instance == null || IsCompleted)
                return false;
            // Adds one of the clicked sparkle's item, then reveals all sparkles.
            ItemManager.Instance.IncreaseIHave(itemID, 1);

            ShowAllShiningObjects();
            return true;
        }



        public void DetectMiniGameComplete()
        {
            // The wait runs detached, and the method returns at once.
            UniTask.WaitUntil(() => MiniGameManager.Instance.IsPassing(MiniGameID)).Forget();
        }

        /// <summary>
        /// Like IsMatchSpotSector, but also requires the item to be one of NeedItems.
        /// </summary>
        public bool IsMatchSpotSectorItem(IShiningObject shiningObject, int availableIndex, ItemID itemID) => shiningObject.SpotID == ShiningObjectSpotSectors[availableIndex].situation && shiningObject.Sector == ShiningObjectSpotSectors[availableIndex].sector && NeedItems.Exists(n => n.ItemID == itemID);

        public bool IsMatchSpotSector(IShiningObject shiningObject, int availableIndex) => shiningObject.SpotID == ShiningObjectSpotSectors[availableIndex].situation && shiningObject.Sector == ShiningObjectSpotSectors[availableIndex].sector;

        /// <summary>
        /// Each call adds another handler to OnMiniGameEnd. The handler ignores other mini-games
        /// and a completed mission. A failed run starts Map directly, while a passed run sends Map
        /// through CFlowEvent.
        /// </summary>
        public void ObserveMiniGame(MiniGameID miniGameID)
        {
            var miniGameEntity = MiniGameManager.Instance;
            miniGameEntity.OnMiniGameEnd += id =>
                {
                    if (id != miniGameID || IsCompleted) return;
                    // the mini-game's completion
                    var value = miniGameEntity.IsPassing(id);
                    if (value == false)
                    {
                        Map().Forget();
                    }
                    else
                    {
                        CFlowEvent.Send(Map());
                    }
                };
        }

        public async UniTask PlaySelectSound()
        {
            // Plays the select sound by its key and then waits one frame.
            SoundManager.Instance.Play("SE_Common_Select"); await UniTask.Yield();
        }
    }
}
