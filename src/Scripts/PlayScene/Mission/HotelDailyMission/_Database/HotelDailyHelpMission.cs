/*
 * Runs a daily hotel help mission with a process goal of 1. Play shows prologue dialogue and adds
 * one to MissionProcess. It then waits for the player to confirm on a simple panel, saves the
 * mission DTO and plays the activation dialogue. Last, it registers completion detection that
 * starts the HotelHelpMain event. Each talk method plays an event and, in parallel, replaces the
 * event context with one of the virtual dialogue lists, using ListOverData as the condition
 * checker. Activate registers a MissionComplete action that counts a BigClean mini-game, and
 * Complete plays the end dialogue before it defers to the base completion.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.GUI.Panel;
using Obmelia.GUI.Panel.Simple;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.MiniGame;
using Obmelia.PlayScene.UI;
using Obmelia.SaveAndLoad;
using PelleTec.Data;
using PelleTec.Data.SaveAndLoad;
using PelleTec.UI.Screen;
using PelleTec.UI.Simple;
using PelleTec.Util;
using PelleTec.Util.Puzzle;
using UnityEngine;
using Random = UnityEngine.Random;
namespace Obmelia.PlayScene.Mission.HotelDailyMission
{
public class HotelDailyHelpMission : MissionBase, IDailyProcess
{
    public MissionSummaryData _summaryData;
    public override MissionSummaryData SummaryData => _summaryData;
    
    

    /// <summary>
    /// The gold sprite is loaded from Resources on every access, because the array is rebuilt each
    /// time.
    /// </summary>
    public override RewardSlotData[] Rewards => new RewardSlotData[] {
        new RewardSlotData(SummaryData.medalOrHeroineIcon,"1000"),
        new RewardSlotData(Resources.Load<Sprite>("Images/ClearCard/GoldImage"),GainGold.ToString())

    };
    /// <summary>
    /// Empty until MiniGameCount is first read; the getter then adds a single RandomData(1, 1)
    /// entry, so GetRandomData always has something to choose from.
    /// </summary>
    public readonly List<RandomData<int>> miniGameCountRandomDatas = new List<RandomData<int>>();
    public int MiniGameCount
    {
        get
        {
            // An overridden level config forces a count of 1 and bypasses the random table
            // entirely.
            if (DTO.IsOverrideLevelConfig())
                return 1;

            if (miniGameCountRandomDatas.IsNullOrEmpty<RandomData<int>>())
                miniGameCountRandomDatas.Add(new RandomData<int>(1, 1));


            return RandomUtil.GetRandomData(miniGameCountRandomDatas);
        }
    }
    public int GainGold => 2000;
    /// <summary>
    /// Play adds 1 to MissionProcess after StartTalk, so this goal can be reached there before any
    /// mini-game runs.
    /// </summary>
    public override int ProcessGoal => 1;
    /// <summary>
    /// A new list is built on each access, so edits by a caller do not persist; subclasses override
    /// these lists to change the lines shown.
    /// </summary>
    public virtual List<DialogueData> StartDialogueDatas
    {
        get
        {
            return new List<DialogueData>
            {
                new DialogueData(CharacterData.RamielSprites,"琥霧","今日は友だちが来てくれて嬉しいわ",3),
                new DialogueData(SpriteID.Hotel_HuMist,"只是有朋友來訪讓我很開心就是了",3),
                new DialogueData(SpriteID.Hotel_HuMist,"那個…",3),
                new DialogueData(CharacterData.RamielSprites,"ん？","",3),
                new DialogueData(SpriteID.Hotel_HuMist,"什麼？",3),
                new DialogueData(CharacterData.RamielSprites,"実は～……","",3),

                new DialogueData(SpriteID.Hotel_HuMist,"你隱瞞了什麼事，是吧",3),
                new DialogueData(SpriteID.Hotel_HuMist,"真是的",3),
                new DialogueData(SpriteID.Hotel_HuMist,"要幫忙打掃也會很麻煩天使",3),
                new DialogueData(SpriteID.Hotel_HuMist,"畢竟什麼都做不好",3),
                new DialogueData(CharacterData.RamielSprites,"ん…？","",3),
                new DialogueData(SpriteID.Hotel_HuMist,"算了交給我",3),

            };
        }
    }
    public virtual List<DialogueData> ActivateDialogueDatas
    {
        get
        {
            return new List<DialogueData>
            {
                new DialogueData(CharacterData.RamielSprites,"これでよし～","切換天娜清掃時側臉的表情，真あたり前？",3),
                new DialogueData(SpriteID.Hotel_HuMist,"別把事情複雜化來我這邊增添麻煩",3),
                new DialogueData(CharacterData.RamielSprites,"はは…","改回笑容",3)
            };
        }
    }
    public virtual List<DialogueData> DoingDialogueDatas
    {
        get
        {
            return new List<DialogueData>
            {
                new DialogueData(CharacterData.RamielSprites,"どうしたの～？","干勁十足啊～",3),

            };
        }
    }
    public virtual List<DialogueData> EndDialogueDatas
    {
        get
        {
            return new List<DialogueData>
            {
                new DialogueData(SpriteID.Hotel_HuMist,"コレを","他遞來水桶（掃除道具）",3),
                new DialogueData(CharacterData.RamielSprites,"えっ、やだちょっと","「這是什麼？」",3),
                new DialogueData(SpriteID.Hotel_HuMist,"コレ","從背後拿來掃把",3),
                new DialogueData(CharacterData.RamielSprites,"???","「…？」",3),
                new DialogueData(SpriteID.Hotel_HuMist,"なにって見てわからない？","挖苦般的",3),
                new DialogueData(CharacterData.RamielSprites,"しらない…","「知道了啦我來打掃啦…」感覺不甘心的",3),
            };
        }
    }
    public override bool CanSet => true;
    public override bool Activate()
    {
        StartDetectMiniGameComplete();
        return true;
    }
    public void StartDetectMiniGameComplete ()
    {
        // The first callback runs on MissionComplete; the second starts the HotelHelplMission
        // event and then removes the MissionComplete state action.
        EventUtil.AddStateAction(EventState.MissionComplete, () => {
            // Progress is counted only when the current mission is a HotelHelpMission and the
            // finished mini-game is BigClean.
            if (MissionUtil.CurMission() is not HotelHelpMission.HotelHelpMission)
            return;

            MiniGameID miniGameID = DTO.GetMiniGameDTO().MiniGameID;
            if (miniGameID.Equals(MiniGameID.Minigame_BigClean))
            {
                DTO.MissionProcess += 1;
            };
            }, () => {
                EventUtil.StartEvent(EventID.HotelHelplMission, false);
                EventUtil.RemoveStateAction(EventState.MissionComplete);
                return UniTask.CompletedTask;
            });
    }
    public override bool Deactivate()
    {
        
        return true;
    }
    public override void UpdateSummaryData()
    {
    }
    /// <summary>
    /// Order matters: StartTalk finishes before MissionProcess is raised, and ActivateTalk finishes
    /// before completion detection is registered.
    /// </summary>
    public override async UniTask Play()
    {
        MissionUI.OnStatus();
        await StartTalk();
        DTO.MissionProcess += 1;
        await ActivateTalk();
        MissionUI.OffStatus();
        StartDetectComplete(ID, () =>
        {
            EventUtil.StartEvent(EventID.HotelHelpMain);
            return UniTask.CompletedTask;
        });

        // When called, shows quest step 1 and, on Next, clears SpotID, points the mission at the
        // given mini-game and starts detection. It subscribes OnMiniGameComplete and saves the
        // current mission state.
        void StartMiniGame(MiniGameID miniGameID)
        {
            UIUtil.ShowQuestPanel(DTO,1,QuestPanel.NextButtonType.Force,()=>
            {
                OpenMissionSpotMap();
                MiniGameDTO miniGameDTO = DTO.GetMiniGameDTO();
                DTO.SpotID = null;
                DTO.miniGameDTO = miniGameDTO;
                miniGameDTO.MiniGameID = miniGameID;
                MissionService.CollectableController.StartDetectComplete(miniGameDTO.MiniGameID);
                MissionUtil.CollectableOrMiniGameDetectComplete += OnMiniGameComplete;
                MissionUtil.SeveCurMissionState(mm=>{
                    mm.miniGameDTO = miniGameDTO;
                        mm.DTO.miniGameDTO = miniGameDTO;
                    },()=>{});
                void OnMiniGameComplete(CollectableID collectableID)
                {
                    MissionUtil.RemoveSaveCurMission();
                    ScreenController.OpenScreen(ScreenID.MissionMap,false);
                    //메인 퀘스트 패널 비활성화
                    var missionUI = UIManager.GetPanel<MainMenuPanel>(GUI.Panel.MainMenuPanel).MissionUI;
                    missionUI.HeroineQuestPanel.SetActive(false);
                    missionUI.MainQuestPanel.SetActive(false);
                    // 데일리 미션 패널 비활성화
                    missionUI.DailyMissionPanel.SetActive(false);
                    // The handler unsubscribes itself, so it reacts to only one mini-game
                    // completion.
                    MissionUtil.CollectableOrMiniGameDetectComplete -= OnMiniGameComplete;
                }
            });
        }

    }
    public virtual async UniTask StartTalk()
    {
        EventUtil.StartSubEvent(EventID.HotelHelpProlog);

        // Both tasks must finish: the event play (popup sound, background fade, spine priority,
        // cleared sprite) and the context override that supplies StartDialogueDatas.
        var t = EventUtil.WaitPlayEvent(EventID.HotelHelpProlog,d=>{
            AudioUtil.Play(SystemSoundID.Popup1);
            d.MainPanel.TranslucentBackgroundImage.DOFade(-.01f,1f);
            d.SpriteStandController.Priority = SpritePriority.Spine;
            d.spriteStand.SpriteStand = null;
            
        });
       
        var t2 = EventUtil.OverEventArgs(EventState.MustUpdateContext,x=>{
            var c = x.Context;
            c.ListData = StartDialogueDatas;
            c.ConditionCheckerSet = new HashSet<EventStateConditionChecker>(
                new EventStateConditionChecker[]{
                    EventStateConditionChecker.ListOverData
                });
                return c;
         });

        
        await UniTask.WhenAll(t,t2);



    }
    public virtual async UniTask ActivateTalk()
    {
        // The Q button's click sets the captured flag, and WaitUntil polls it until the player
        // confirms.
        var clickYes_ = false;
        
        UIManager.GetPanel<SimpleU_Panel>(GUI.Panel.SimpleU_Panel).SetData(
            "需要協助清掃嗎？",
            onClickQ:() => {clickYes_ = true; }
            ,nextQ:null
            ,onClickA:null
            ,nextA:null);
        await UniTask.WaitUntil(()=>clickYes_);
        (SyncSaveName SyncSaveName,string saveName) item;
        // Starts out null and is filled by the AddOrUpdateDTO callback with a save name built from
        // the scene name; the event handler below reads these fields when it saves to slot 1.
        item.saveName = null;
        item.SyncSaveName = null;

        DTOSaveManager.MissionManager.AddOrUpdateDTO(DTO.MissionID,new PelleTec.Util.Saver.SaveMission(){DTO = this.DTO},(result)=>{
            string saveName = $"{SaveManager.SceneModel.Name}_进入家政设定_RamielBroomSettingTalk";
            item = (new SyncSaveName(saveName),saveName);
        });
        
        // Counts how often the HotelHelpMission handler runs; if it has run fewer than 2 times
        // after WhenAll, one more play of that event is awaited (e.g. count 1 leads to one extra
        // wait).
        int count = 0;
        var t = EventUtil.WaitPlayEvent(EventID.HotelHelpMission,d=>{
            AudioUtil.Play(SystemSoundID.Popup1);
            d.SaveManager.SaveToSlot(1, item.saveName,dt=>dt.SyncSaveName = item.SyncSaveName);
            count++;
        });
        // Quest step 1 is awaited before the ActivateDialogueDatas context override is registered.
        await UIUtil.ShowQuestPanel(DTO,1,QuestPanel.NextButtonType.Force);
        
        var t2 = EventUtil.OverEventArgs(EventState.MustUpdateContext,x=>{
            var c = x.Context;
            c.ListData = ActivateDialogueDatas;

            c.ConditionCheckerSet = new HashSet<EventStateConditionChecker>(
                new EventStateConditionChecker[]{
                    EventStateConditionChecker.ListOverData
                });

                return c;
         });

        
        await UniTask.WhenAll(t,t2);

        
        MissionUI.onStatus+= 2;

        if(count<2) await EventUtil.WaitPlayEvent(EventID.HotelHelpMission);

        // Quest step 0 is shown without being awaited, so ActivateTalk returns right away.
        UIUtil.ShowQuestPanel(DTO,0,QuestPanel.NextButtonType.Force);

    }
    public virtual async UniTask DoingTalk()
    {
        
        // Loops the mop-holding idle animation while DoingDialogueDatas is shown.
        var t = EventUtil.WaitPlayEvent(EventID.HotelHelpMission,d => {
            SpriteStandController spriteStandController = d.SpriteStandController;
            spriteStandController.PlayAnimation(SpineSpriteSkeletonAnimationID.Hotel_RamielHoldingMop_Idle_1,true);
        });

        var t2 = EventUtil.OverEventArgs(EventState.MustUpdateContext,x=>{
            var c = x.Context;
            c.ListData = DoingDialogueDatas;

            c.ConditionCheckerSet = new HashSet<EventStateConditionChecker>(
                new EventStateConditionChecker[]{
                    EventStateConditionChecker.ListOverData
                });
                return c;
         });
        
        // Each MustPlayEvent override blanks the event context and sets it to close the UI and
        // reset the context when the event ends.
        await EventUtil.OverEventArgs(EventState.MustPlayEvent,x=>{
            x.PlayingEvent.Context = UIUtil.EmptyPlayingEventContext;
            x.PlayingEvent.CloseOption =  PlayingEvent.CloseType.CloseUI | PlayingEvent.CloseType.ContextInit;
            return x;
        });
        await EventUtil.OverEventArgs(EventState.MustPlayEvent,x=>{
            x.PlayingEvent.Context = UIUtil.EmptyPlayingEventContext;
            x.PlayingEvent.CloseOption =  PlayingEvent.CloseType.CloseUI | PlayingEvent.CloseType.ContextInit;
            return x;
        });
        
        await UniTask.WhenAll(t,t2);
        MissionUI.onStatus+= 2;

        var clickYes_ = false;
        // GetPersistentEventCount counts only listeners set up in the inspector, not ones added
        // with AddListener.
        if(MissionUI.SettingButton.onClick.GetPersistentEventCount() == 0)
        MissionUI.SettingButton.onClick.AddListener(()=>{
            AudioUtil.Play(SystemSoundID.Popup1);
            // Passed as nextQ, so the confirmation panel closes after the Q choice.
            System.Action t = ()=>UIManager.GetPanel<SimpleU_Panel>(GUI.Panel.SimpleU_Panel).Close();
            
            UIManager.GetPanel<SimpleU_Panel>(GUI.Panel.SimpleU_Panel).SetData(
                "要放棄打掃嗎？",
                onClickQ:() => {Payout();}
                ,nextQ:t
                ,onClickA:null
                ,nextA:null);

                async void Payout()
                {
                    await SingletonScreen.UIBlock(ScreenEffect.ShowDim, ManagedUpdateBehaviour_UI.DeltaTime);
                    // Waits for any running auto-save to finish before the flag is set and the
                    // menu opens, so leaving does not cut a save short.
                    if(AutoSaveManager.Instance.Start) await UniTask.WaitUntil(()=>AutoSaveManager.Instance.Start ==false);
                    
                    clickYes_ = true;
                    ScreenController.OpenScreen(ScreenID.Menu);
                    SingletonScreen.UIBlock_Inner(ScreenEffect.HideDim).Forget();
                }
        });

        // DoingTalk returns only after the player has confirmed giving up through the setting
        // button.
        await UniTask.WaitUntil(()=>clickYes_);
    }
    public async UniTask CompleteTalk()
    {
        var t = EventUtil.WaitPlayEvent(EventID.HotelHelpMission,d => {
            SpriteStandController spriteStandController = d.SpriteStandController;

            // Plays the screen-effect animation once, then reverts after 0.3 seconds.
            spriteStandController.PlayAnimation(SpineSpriteSkeletonAnimationID.Common_ScreenEffect,false);
            spriteStandController.OnDefaultTimeAnimation(0.3f);
        });

        var t2 = EventUtil.OverEventArgs(EventState.MustUpdateContext,x=>{
            var c = x.Context;
            c.ListData = EndDialogueDatas;

            c.ConditionCheckerSet = new HashSet<EventStateConditionChecker>(
                new EventStateConditionChecker[]{
                    EventStateConditionChecker.ListOverData
                });
                return c;
         });
        
        // Quest step 2 is shown without being awaited, while the end dialogue plays.
        UIUtil.ShowQuestPanel(DTO,2,QuestPanel.NextButtonType.Force);

        await UniTask.WhenAll(t,t2);

    }
    public override async UniTask<bool> Complete()
    {
        // The end dialogue finishes before the base completion runs.
        await CompleteTalk();
        bool isComplete = await base.Complete();
        if (isComplete is false)
            return false;

        return true;
    }
    public void DailyProcess()
    {
        // UpdateSummaryData is empty here, so the daily process changes nothing unless a subclass
        // overrides it.
        UpdateSummaryData();
    }
}
}
