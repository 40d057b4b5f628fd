using Obmelia.PlayScene.SaveLoad;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GameDatabase;
using GameDatabase.DataModel;
using GameDatabase.Enums;
using gpm.Goods_enum;
using GPM.GPE_Ability;
using GPM.View;
using Obmelia.PlayScene.Mission.HeroineNeedItemMission;
using Obmelia.SaveData.GameEventCell;
using Obmelia.SaveData;
using Sirenix.OdinInspector;
using SheetNames;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DialogueID = SheetNames.DialogueID;
using DialogueTuples = System.Collections.Generic.List<(SheetNames.DialogueID dialogueID, System.Func<bool> istrue)>;
using Obmelia.PlayScene.Mission.MiniGame;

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
        public readonly List<(SpotID situation, int sector)> ShiningObjectSpotSectors = new();

        public override Sprite TabIcon =>
            TakaneTVRatings.IsBroken(MirrorData.Instance) ?
                AddressablesManager.Instance.CharacterTabSpriteLoader.LoadSprite(CharacterID.Takane.GetCharacterString(), TabID.TVBroken.GetTabIconString())
                : AddressablesManager.Instance.CharacterTabSpriteLoader.LoadSprite(CharacterID.Takane.GetCharacterString(), TabID.TV.GetTabIconString());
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
        public int IncreaseFavor { get; } = NeedFavor;
        public List<DialogueData> DoingDialogueDatas { get; } = new();

        public List<IShiningObject> OnStockShiningObjects { get; } = new();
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

        public void StartDetectGetItem()
        {
            for (int i = 0; i < _id.GetMissionMaxProgress(); i++)
            {
                var index = i;
                var spotSector = ShiningObjectSpotSectors[i];
                var shiningObject = FindShiningObject(SpotMap.LivingRoomID, spotSector.situation);
                if (shiningObject != null)
                {
                    OnStockShiningObjects.Add(shiningObject);
                    shiningObject.ReactiveProperty_IsActive.Value = false;
                    shiningObject.ReactiveProperty_IsActive.SkipLatestValueOnSubscribe()
                        .AsObservable()
                        .Where(_ => !IsCompleted)
                        .Subscribe(_ =>
                        {
                            ShowShiningObjects(index);
                        })
                        .AddTo(shiningObject.CD);
                }
            }
        }

        public void SetShiningObjectAvailable()
        {
            var items = MbmMissionCT.Instance.Data.Items;
            var diTouAM1List = GameDatabase.ExcelDataConverter.CameraTelop.GetDataSheet_DiTouAM1().GetRecord();
            var diTouAMDictionary = diTouAM1List
                .GroupBy(camera => ((SpotID)camera.SpotId, (int)camera.Sector1))
                .ToDictionary(
                    group => group.Key,
                    group => group.ToList()
                );


            var spotItem = new Dictionary<SpotID, List<(ItemID itemID, float reward)>>();
            foreach (var item in items)
            {
                var itemSpot = ((SpotID)item.SpotID, (int)item.Sector);
                if (diTouAMDictionary.TryGetValue(itemSpot, out var value))
                {
                    var itemID = (ItemID)(int)value.First().ItemID;
                    var reward = value.First().AddItem;

                    if (spotItem.TryGetValue((SpotID)item.SpotID, out var list))
                    {
                        list.Add((itemID, (int)reward));
                    }
                    else
                    {
                        spotItem[(SpotID)item.SpotID] = new() { (itemID, (int)reward) };
                    }
                }
            }


            foreach (var shiningObject in OnStockShiningObjects)
            {
                var spot = shiningObject.SpotID;
                var onSetShiningObjectItems = spotItem[spot];
                var value = onSetShiningObjectItems
                    .Select(item => (item, distance: Vector2.Distance(item.itemID.GetModel().GetScreenShotSprites.First().rect.center, shiningObject.GetRectTransform.position)))
                    .Min(t => t.distance);
                var nearestItem = onSetShiningObjectItems.First(t => Vector2.Distance(t.itemID.GetModel().GetScreenShotSprites.First().rect.center, shiningObject.GetRectTransform.position) == value);
                var gameObject = shiningObject as ShiningObjectEntity;
                var child = gameObject.transform.GetChild(0).gameObject;

                child.AddComponent<CanvasGroup>().alpha = 1;
                child.GetComponent<Image>().sprite = nearestItem.itemID.GetModel().Img;
                child.GetComponent<EventTrigger>().OnPointerDownAsObservable().First().Subscribe(_ => OnShiningItemClicked(nearestItem.itemID)).AddTo(gameObject.CD);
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
            if (MbmMiniGameHub.Instance.DictionaryMiniGame.TryGetValue(MiniGameID, out var miniGame))
            {
                miniGame.ResetMissionProgress();
            }
        }

        public override void UpdateSummaryData()
        {
            SummaryData.SummaryText = TextDatabase.GetText(MissionName);
            SummaryData.ImageSprite = TabIcon;
        }

        public override async UniTask Play()
        {

            var model = SpotMap.LivingRoomID.GetModel();
            var brokenEntity = model.ShiningObjectEnvironmentEntities.FindLast(entity => entity.MissionID == MissionID.Takane_LivingRoomTV && entity.SpotID == SpotID.DetailedFuseBox3);
            brokenEntity.gameObject.SetActive(true);


            await DesignModeScenario.Execute(DesignModeScenarioID.Scenario_Play_Mission_Takane_LivingRoomTV);

            foreach (var item in OnStockShiningObjects)
            {
                var gameObject = item as ShiningObjectEntity;
                var canvasGroup = gameObject.transform.GetChild(0).gameObject.GetComponent<CanvasGroup>();

                DOTween.Kill(canvasGroup);
                await canvasGroup.DOFade(0, 0f);
            }
            brokenEntity.gameObject.SetActive(false);
            await Complete();
        }
        public virtual async UniTask DoingTalk()
        {
            await DialoguePlayerManager.Instance.Play(DoingDialogueDatas);
        }

        public override UniTask<bool> Complete()
        {
            IsCompleted = true;

            return UniTask.FromResult(IsCompleted);
        }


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


        public void OnShiningItemClicked(ItemID itemID)
        {
            MbmMissionCT.Instance.Data.Items.Where(i => (ItemID)i.TID == itemID).ToList().ForEach(i =>
                {
                    bool IsTrueInitializeDone(WORK_C001_TABLE_RECORD item)
                    {
                        return item.initialize_done == true;
                    }

                    var matchSpotID = MbmMissionCT.Instance.Work_010Data.Items
                        .Where(item => item.LeadID == i.LeadID && item.TID == i.TID)
                        .Where(item => item.Secter == (int)i.Sector && item.SpotID == i.SpotID)
                        .OrderByDescending(item => item.index)
                        .ToList();

                    MbmMissionCT.Instance.Data.Items.RemoveRange(matchSpotID.TakeWhile(IsTrueInitializeDone));
                    if (matchSpotID.FirstOrDefault(IsTrueInitializeDone) is WORK_C001_TABLE_RECORD itemData)
                    {
                        string spotSectorIndex = itemData.LeadID + "_" + itemData.TID + "_" + itemData.SpotID + "_" + itemData.Sector;
                        MbmMissionCT.Instance.SpotSectorItemDictionary[spotSectorIndex] = 0;
                    }
                });

            ShowAllShiningObjects();
        }



        public void DetectMiniGameComplete()
        {
            UniTask.WaitUntil(() => BenchMarkCheck.IsDone).Forget();
        }

        public bool IsMatchSpotSectorItem(IShiningObject shiningObject, int availableIndex, ItemID itemID) => shiningObject.SpotID == ShiningObjectSpotSectors[availableIndex].situation && shiningObject.Sector == ShiningObjectSpotSectors[availableIndex].sector && itemID == ShiningObjectSpotSectors[availableIndex].situation.GetSetItemID();

        public bool IsMatchSpotSector(IShiningObject shiningObject, int availableIndex) => shiningObject.SpotID == ShiningObjectSpotSectors[availableIndex].situation && shiningObject.Sector == ShiningObjectSpotSectors[availableIndex].sector;

        public void ObserveMiniGame(MiniGameID miniGameID)
        {
            var miniGameEntity = MbmMiniGameHub.Instance.DictionaryMiniGame[miniGameID];
            miniGameEntity.ReactiveProperty_OnComplete.SkipValue(1)
                .AsObservable()
                .Take(2)
                .Subscribe(value =>
                {
                    if (value == false)
                    {
                        Map().Forget();
                    }
                    else
                    {
                        CFlowEvent.Send(Map());
                    }
                })
                .AddTo(miniGameEntity.CD);
        }

        public async UniTask PlaySelectSound()
        {
            await KSceneSE.SoundManager.Instance.PlayAsync(AddressablesManager.Instance.SoundSE_Loader.AddPrefix("SE_Common_Select"));
        }
    }
}
