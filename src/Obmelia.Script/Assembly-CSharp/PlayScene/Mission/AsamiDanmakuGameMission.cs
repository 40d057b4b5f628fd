/*
 * Heroine mission that unlocks after the clam chowder mission is cleared and favor reaches 70.
 * Activation subscribes a one-shot handler and runs a preliminary dialogue that leads into the
 * start event. Completion first requires the play log's DLC flag and then reads the mini-game ID
 * from boss data. For ExMiniGame it defers: it returns false and leaves two handlers on the
 * mini-game event, one to queue reward dialogue and one to play the end event and complete. For
 * any other ID it finishes at once.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Dialogue;
using UnityEngine;

namespace Obmelia.PlayScene.Mission
{
    public class AsamiDanmakuGameMission : MissionBase, IHeroineMission
    {
        public MissionSummaryData _summaryData;
        
        public const EventID StartEvent = EventID.Mission_Asami_Danmaku_Game_Start;
        public const EventID EndEvent = EventID.Mission_Asami_Danmaku_Game_End;
        
        public const int NeedFavor = 70;
        
        public CharacterPatternID PatternID;
        public const MissionID PrevMission = MissionID.Asami_Clam_Chowder;
        /// <summary>
        /// Set from the play log's boss data in Complete and OnMiniGameFinished.
        /// </summary>
        public MiniGameID MiniGameID;
        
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
                    new RewardSlotData(ItemID.EtcAmuletRock, 1),
                };
            }
        }
        public string MissionName { get => "アサミと弾幕勝負"; }
        public CharacterID CharacterID { get => CharacterID.Asami; }
        public int IncreaseFavor { get => 5; }
        public override string HalfBody { get => ImagePath.ASAMI_HALFBODY_370_404; }
        /// <summary>
        /// Eight lines with an empty speaker, built once per instance by the property initializer.
        /// </summary>
        public List<DialogueData> DoingDialogueDatas { get; } = new()
        {
            new("", "時間はかかるけど、待つと勝ちだからねー"),
            new("", "うーー"),
            new("", "…"),
            new("", "えい！"),
            new("", "あ～"),
            new("", "しんどい～"),
            new("", "あと、少し…"),
            new("", "あーーもう！"),
        };
        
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

        public override bool Activate()
        {
            // The handler is attached before the dialogue starts and detaches itself in
            // StartDetectMiniGameComplete.
            runws<MiniGameEvent>.ModifyEvent += StartDetectMiniGameComplete;
            DialogueManager.Inst.ExecuteEvent(new DetectMiniGameEvent(EventID.Mission_Asami_Danmaku_Game_Prev)).Forget();
            return true;
        }

        public void StartDetectMiniGameComplete()
        {
            runws<MiniGameEvent>.ModifyEvent -= StartDetectMiniGameComplete;
            DialogueManager.Inst.ExecuteEvent(StartEvent).Forget();
        }

        public override bool Deactivate()
        {
            return true;
        }

        public override void UpdateSummaryData()
        {
            _summaryData = new MissionSummaryData(HalfBody, MissionName, CharacterID, IncreaseFavor, Rewards);
        }

        public override async UniTask Play()
        {
            await DialogueManager.Inst.ExecuteEvent(StartEvent);
        }

        /// <summary>
        /// Removes itself only after the end dialogue and CompleteMission have finished.
        /// </summary>
        public virtual async UniTask DoingTalk()
        {
            await FinishMissionAsync();
            
            runws<MiniGameEvent>.ModifyEvent -= DoingTalk;
        }

        public override async UniTask<bool> Complete()
        {
            // With the flag unset, nothing is subscribed and the mission stays open.
            if (PlayLog._HasDLCData == false)
            {
                DialogueManager.Inst.QueueEvent(new SimpleMessageEvent("終わったら呼んでね"));
                return false;
            }
            
            MiniGameID = PlayLog._BossData._miniGameID;
            // For ExMiniGame the method returns false without finishing. The subscribed
            // OnMiniGameComplete and DoingTalk carry out the rewards and the completion when the
            // mini-game event fires.
            if (MiniGameID == MiniGameID.ExMiniGame)
            {
                runws<MiniGameEvent>.ModifyEvent += OnMiniGameComplete;
                runws<MiniGameEvent>.ModifyEvent += DoingTalk;

                return false;
            }
            
            await DialogueManager.Inst.ExecuteEvent(EndEvent);
        
            CompleteMission();
        
            return true;
        }

        /// <summary>
        /// Detaching DoingTalk here stops the event from finishing the mission; the ID is refreshed
        /// from boss data.
        /// </summary>
        public void OnMiniGameFinished()
        {
            runws<MiniGameEvent>.ModifyEvent -= DoingTalk;

            MiniGameID = PlayLog._BossData._miniGameID;
        }

        /// <summary>
        /// Example: AsamiFake2DanmakuGame gives Danmaku2. Any unlisted ID, ExMiniGame included,
        /// gives Normal.
        /// </summary>
        public void ApplyPatternID(MiniGameID miniGameID)
        {
            PatternID = miniGameID switch
            {
                MiniGameID.AsamiFakeDanmakuGame => CharacterPatternID.Danmaku1,
                MiniGameID.AsamiFake2DanmakuGame => CharacterPatternID.Danmaku2,
                MiniGameID.Fake2Phase3 => CharacterPatternID.Danmaku3,
                _ => CharacterPatternID.Normal
            };
        }

        public void OnMiniGameComplete()
        {
            // Detaches first so the reward dialogue is queued once per subscription.
            runws<MiniGameEvent>.ModifyEvent -= OnMiniGameComplete;
            QueueRewardEvents();
        }

        public void QueueRewardEvents()
        {
            // Queues AsamiEvent entry 5 when DanmakuIndex is 0 and entry 3 otherwise, followed by
            // three message events in fixed order.
            DialogueManager.Inst.QueueEvent(_PlayLog.AsamiEvent[_PlayLog.DanmakuIndex == 0 ? 5 : 3]);
            DialogueManager.Inst.QueueEvent(new SimpleMessageEvent("receive Money"));
            DialogueManager.Inst.QueueEvent(new SimpleMessageEvent("send Item"));
            DialogueManager.Inst.QueueEvent(new SimpleMessageEvent("send Self Document"));
        }

        public async UniTask FinishMissionAsync()
        {
            await DialogueManager.Inst.ExecuteEvent(EndEvent);

            CompleteMission();
        }
    }
}
