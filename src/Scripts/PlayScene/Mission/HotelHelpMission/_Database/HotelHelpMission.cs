/*
 * Runs a hotel help mission made of two configured mini-games, with a process goal of
 * MiniGameCount. Activate registers a MissionComplete action that adds one for each finish of
 * either mini-game. Afterward it starts the HotelHelplMission event and removes the action. Play
 * starts the prologue, waits for the start click and registers detection that starts
 * HotelHelpMain. Its local StartMiniGame and StartMiniGameSet chain a finished mini-game to a spot
 * mini-game at the Sunlight or Ship spot. Deactivate clears the mini-game count on every
 * daily-talk character.
 */
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Actor;
using Obmelia.PlayScene.Event;
using Obmelia.PlayScene.MiniGame;
using Obmelia.PlayScene.UI;
using Obmelia.UI;
using PelleTec.Data;
using PelleTec.Data.SaveAndLoad;
using PelleTec.UI.Screen;
using PelleTec.Util;
using PelleTec.Util.Puzzle;
using UnityEngine;
namespace Obmelia.PlayScene.Mission.HotelHelpMission
{
public class HotelHelpMission : MissionBase
{
    //미션 패널 보여줄 정보
    public MissionSummaryData _summaryData;
    public MiniGameID MiniGameID1;
    public MiniGameID MiniGameID2;
    /// <summary>
    /// The goal of 2 is met by any two counted finishes, e.g. MiniGameID1 and then MiniGameID2.
    /// </summary>
    public const int MiniGameCount = 2;
    public const int GainGold = 3000;
    public override int ProcessGoal => MiniGameCount;
    public override MissionSummaryData SummaryData => _summaryData;
    public override bool CanSet => true;
    public override RewardSlotData[] Rewards => new RewardSlotData[] {
        new RewardSlotData(_summaryData.medalOrHeroineIcon, "2000"),
    };
    public override bool Activate()
    {
        StartDetectMiniGameComplete();
        return true;
    }
    public void StartDetectMiniGameComplete ()
    {
        EventUtil.AddStateAction(EventState.MissionComplete, () => {
            MiniGameID miniGameID = DTO.GetMiniGameDTO().MiniGameID;
            // Either configured ID adds one, so the same ID finishing twice also counts twice.
            if (miniGameID.Equals(MiniGameID1)||miniGameID.Equals(MiniGameID2))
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
        // Checks every character, and only those that implement IDailyTalkActor have their
        // mini-game count removed.
        foreach (var character in CharacterData.Characters.Values)
        {
            if (character is IDailyTalkActor dailyTalkActor)
            {
                dailyTalkActor.DailyTalkController.RemoveMiniGameCount();
            }
        }
        return true;
    }
    public override void UpdateSummaryData()
    {
    }
    public override async UniTask Play()
    {
        EventUtil.StartEvent(EventID.HotelHelpProlog);
        // Detection is registered only after the player clicks to start the mission.
        await WaitMissionStartClick();
        StartDetectComplete(ID, () =>
        {
            EventUtil.StartEvent(EventID.HotelHelpMain, false);
            return UniTask.CompletedTask;
        });
        // When called, builds the spot DTO for the given spot and assigns it a spot mini-game. It
        // adds the DTO to the mission and then starts detection on the spot.
        void StartMiniGameSet(SpotID spotID)
        {
            UIUtil.ShowQuestPanel(DTO,1,QuestPanel.NextButtonType.Force,()=>
            {
                OpenMissionSpotMap();
                SpotData spotData = SpotData.Spots[spotID];
                SpotDTO spotDTO = DTO.GetSpotDTO(DTO.MissionID, spotData.SpotID);
                // A new parameter object replaces any earlier parameters; the bucket key and the
                // broom key both get the same SubSpotData value.
                spotDTO.Parameters = new DTOParameterObject();
                // 設置水桶
                spotDTO.Parameters.Add(DTOParameterKeys.BucketDto, spotData.Parameters.Get(SpotParameterKeys.SubSpotData));
                // 設置掃把
                spotDTO.Parameters.Add(DTOParameterKeys.BroomDto, spotData.Parameters.Get(SpotParameterKeys.SubSpotData));
                spotData.SetSpotMiniGame(spotDTO);
                MissionDTO.AddSpotDTO(spotDTO);
                MissionService.CollectableController.StartDetectComplete(spotData);
            });
        }

        // Shows quest step 1 and, on Next, points the mission at the given mini-game, starts
        // detection, subscribes the completion handler and saves the mission state.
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
                    // MiniGameID1 leads to the Sunlight spot set and MiniGameID2 to the Ship spot
                    // set; the handler unsubscribes only in the quest panel's Next callback, so it
                    // stays subscribed until then.
                    if (miniGameID.Equals(MiniGameID1))
                    {       
                        UIUtil.ShowQuestPanel(DTO,2,QuestPanel.NextButtonType.Force,()=>{
                            MissionUtil.CollectableOrMiniGameDetectComplete -= OnMiniGameComplete;
                            StartMiniGameSet(SpotID.Collectable_MissionObject_Sunlight);
                        });

                    }
                    if (miniGameID.Equals(MiniGameID2))
                    {

                    UIUtil.ShowQuestPanel(DTO,2,QuestPanel.NextButtonType.Force,()=>{
                            MissionUtil.CollectableOrMiniGameDetectComplete -= OnMiniGameComplete;
                            StartMiniGameSet(SpotID.Collectable_MissionObject_Ship);
                        });
                    }
                }
            });
        }

    }
    public override async UniTask<bool> Complete()
    {
        // The mission counts as complete only when the base completion succeeds.
        bool isComplete = await base.Complete();
        if (isComplete is false)
            return false;

        return true;
    }
}
}
