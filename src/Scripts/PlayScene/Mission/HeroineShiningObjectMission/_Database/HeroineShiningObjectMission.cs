/*
 * Runs a heroine mission in which glowing spot objects are spawned, and the player completes it
 * through an area event. Play applies a map-layer property and starts the start event. It adds the
 * base favor on the first play for the character, spawns the shining objects and then waits on the
 * random-position event. The spawned objects are kept in OnStockShiningObjects, and every respawn
 * and every Deactivate despawns and clears them. Complete can play a favor-complete event and show
 * the favor gain before it defers to the base completion.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.UI;
using PelleTec.Data.SaveAndLoad;
using PelleTec.UI.Screen;
using PelleTec.Util;
using Sirenix.Utilities;
using UnityEngine;

namespace Obmelia.PlayScene.Mission.HeroineShiningObjectMission
{
public abstract partial class HeroineShiningObjectMission : MissionBase, IHeroineMission
{
    public MissionSummaryData _summaryData;
    public abstract CharacterID CharacterID { get; }
    /// <summary>
    /// Looks up the character entry by CharacterID, so that ID must have an entry in
    /// CharacterData.Characters; HalfBody and InitAndStart rely on the same lookup.
    /// </summary>
    public override Sprite TabIcon => CharacterData.Characters[CharacterID].HeadImage;

    public override MissionSummaryData SummaryData => _summaryData;

    /// <summary>
    /// Builds a new array on every access, and the label is IncreaseFavor followed by a fixed
    /// suffix at a smaller size, e.g. BaseIncreaseFavor 10 and MissionFavor 5 give "15" and then
    /// the suffix.
    /// </summary>
    public override RewardSlotData[] Rewards => new RewardSlotData[] {
        new RewardSlotData(CharacterData.Characters[CharacterID].FavorIcon,$"{IncreaseFavor}<size=20>/104%</size>"),
    };
    /// <summary>
    /// 미설치된 반짝반짝 오브젝트를 필요한 그룹 갯수만큼 필터링된 목록
    /// </summary>
    public List<IShiningObject> OnStockShiningObjects { get; } = new();
    /// <summary>
    /// SetShiningObjectAvailable runs one separate record search for each (spot, sector) pair in
    /// this list.
    /// </summary>
    public abstract List<(SpotID spot, int sector)> ShiningObjectSpotSectors { get; }
    /// <summary>
    /// Complete passes the same sum to ObtainFavor; Play adds only BaseIncreaseFavor, and only on
    /// the first play for the character.
    /// </summary>
    public int IncreaseFavor => BaseIncreaseFavor + MissionFavor;
    /// <summary>
    /// Passed as the count argument to ListUtil.FindComplement for every spot-sector pair.
    /// </summary>
    public abstract int SetCount { get; }
    public abstract int BaseIncreaseFavor { get; }
    public override string HalfBody => CharacterData.Characters[CharacterID].ImagePaths[ImageID.Normal];
    public abstract EventID StartEvent { get; }
    public abstract EventID EndEvent { get; }
    public override bool CanSet => true;
    /// <summary>
    /// Activation only starts completion detection; the objects are spawned later, in Play.
    /// </summary>
    public override bool Activate()
    {
        StartDetectComplete();
        return true;
    }

    public override bool Deactivate()
    {
        ResetShiningObject();
        return true;
    }

    public void ResetShiningObject()
    {
        // Only entries that are SpotObject are despawned; any other IShiningObject is just dropped
        // by the Clear that follows the loop.
        foreach (var shiningObject in OnStockShiningObjects)
        {
            if (shiningObject is SpotObject spotObject)
            {
                SpotObject.Despawn(spotObject);
            }
        }
        OnStockShiningObjects.Clear();
    }

    public abstract void StartDetectComplete();

    public override async UniTask Play()
    {
        MissionDTO missionDTO = DTO;
        // The property is looked up by the map layer index from the MissionCompleteLayerProperty
        // context; when it is found, it is added before DefaultProperty applies its properties to
        // the same DTO.
        if (missionDTO.GetProperty<MissionPropertyLayer>(MissionCompleteLayerProperty.ctx.Data!.MapLayerIndex, out var property)!)
        {
            MissionDTO.AddProperty(property);
        }
        DefaultProperty.ApplyProperties(missionDTO);

        EventUtil.StartEvent(StartEvent);
        // The story-scene flag at the character's int value marks the first play, so
        // BaseIncreaseFavor is added once; later plays find the flag set and skip it.
        if (SaveManager.StorySceneFlag.GetFlag((int)CharacterID) == false)
        {
            SaveManager.StorySceneFlag.SetFlag((int)CharacterID, true);
            DTO.AddFavor(BaseIncreaseFavor);
        }
        SetClickFunction();
        // Objects are spawned before InitAndStart is awaited, so they already exist when the
        // random-position event fires.
        SetShiningObjectAvailable();
        await InitAndStart();
    }

    public abstract void SetClickFunction();

    public void SetShiningObjectAvailable()
    {
        // Clears earlier spawns first, so repeated calls never pile up duplicate objects.
        ResetShiningObject();

        SpotObjectRecord[] spotObjectRecords = GameManagerBase.Data.SpotObjectRecordManager.SpotObjectRecords;
        foreach ((var spotID, var sector) in ShiningObjectSpotSectors)
        {
            // Keeps records that are on this spot and sector, whose ObjectID is one of the five
            // listed mission objects and whose ShiningController is nonzero.
            var result = ListUtil.FindComplement(spotObjectRecords, SetCount, x =>
                    (x.SpotID == spotID) &&
                    (x.ObjectID is (int)MissionObjectID.BouquetStock ||
                    x.ObjectID is (int)MissionObjectID.BucketStock ||
                    x.ObjectID is (int)MissionObjectID.ChopsticksStock ||
                    x.ObjectID is (int)MissionObjectID.RoseStud ||
                    x.ObjectID is (int)MissionObjectID.Surprise) &&
                    (x.ShiningController != 0) &&
                    (x.Sector == sector)
            );
            foreach (var spotObjectRecord in result)
            {

                //아이템 소지중인 경우 체크
                if (GameManagerBase.Data.ItemRecordManager.GetRecord(new IngredientCollectableID(spotObjectRecord.SpotObjectID))?.Is_In_Inventory == true )
                {
                    continue;
                }

                // Each spawned object gets its shining turned on and is tracked, so
                // ResetShiningObject can despawn it later.
                var spotObject = SpotObject.Spawn(spotObjectRecord);
                spotObject.ShiningController();
                OnStockShiningObjects.Add(spotObject);
            }
        }
    }

    private async UniTask InitAndStart()
    {
        // Completes when the SetShiningObjectRandomPosition event arguments are handled; the
        // handler sets the heroine's head image and registers the area callback.
        await EventUtil.OverEventArgs(EventState.SetShiningObjectRandomPosition, e => {
            e.ShiningObjectData.Init(CharacterData.Characters[CharacterID].HeadImage);
            e.ShiningObjectData.OnAreaEvent(async () => {
                await AreaDesignerService.Controller.FadeOutCurrAreaView();
                // FadeInSequence is given as the completion callback, and the mission map opens
                // right after this call returns.
                AreaDesignerService.Controller.StartDetectComplete(DTO.MissionID, ()=> FadeInSequence(),MissionObjectID.Arrival_Scene_Cart_1);
                ScreenController.OpenScreen(ScreenID.MissionMap, true);

                async UniTask FadeInSequence()
                {
                     //메인 퀘스트 패널 비활성화
                    var missionUI = UIManager.GetPanel<MainMenuPanel>(GUI.Panel.MainMenuPanel).MissionUI;
                    // Shows the heroine quest panel and hides the main and daily panels before the
                    // area fades back in and the dim is hidden.
                    missionUI.HeroineQuestPanel.SetActive(true);
                    missionUI.MainQuestPanel.SetActive(false);
                    // 데일리 미션 패널 비활성화
                    missionUI.DailyMissionPanel.SetActive(false);

                    AreaDesignerService.Controller.FadeInCurrAreaView();               
                    await SingletonScreen.UIBlock(ScreenEffect.HideDim, UI.ManagedUpdateBehaviour_UI.LowestFrameDT);
                }
            });
        });
    }

    public override async UniTask<bool> Complete()
    {
        // When the character's favor story flag is set, the sprite stand is configured first and
        // the method waits for IsWaiting after starting the favor-complete event.
        if (SaveManager.StorySceneFlag.GetFlag(CharacterID.MakeFavorStorySceneFlagID()))
        {
            EventUtil.SetSpriteStandData(0f, false)
            .OverrideSpriteStand(CharacterData.Characters[CharacterID].Key + ImageID.Normal)
            .OverrideCharacterName(CharacterData.Characters[CharacterID].TextGroupKey)
            .OverrideDialogueData1(DTOMessageKeys.MissionPopup.MissionComplete())
            ;

            EventUtil.StartEvent(EventID.HeroineFavorComplete);
            await UniTask.WaitUntil(() => IsWaiting);
        }

        // The favor gain animation runs only while the fully-charged flag is unset, and its
        // callback refreshes the character's quest sample.
        if (SaveManager.StorySceneFlag.GetFlag(CharacterID.MakeFavorFullyChargedStorySceneFlagID()) is false)
        {
            var missionUI = UIManager.GetPanel<MainMenuPanel>(GUI.Panel.MainMenuPanel).MissionUI;
            missionUI.HeroineQuestPanel.ObtainFavor(CharacterID,BaseIncreaseFavor + MissionFavor,()=>{
                missionUI.HeroineQuestPanel.UpdateQuestSample(CharacterID);
            });
        }

        // The mission counts as complete only when the base completion succeeds.
        var isComplete = await base.Complete();
        if (isComplete is false)
            return false;

        return true;
    }
}
}
