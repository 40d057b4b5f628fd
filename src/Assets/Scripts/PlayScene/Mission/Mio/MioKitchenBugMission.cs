/*
 * Defines a Mio heroine mission, gated on favor and on finishing Mio_Find_Rabbit_1, that completes
 * after a mini-game. Activation subscribes OnMiniGameEnd to the mini-game manager. When the
 * mini-game matching the MiniGameID field ends, DoingTalk plays three area dialogue lines, the
 * last spoken by the player and carrying a trigger event. DelayComplete then waits two seconds,
 * plays the end event through the event viewer and ends the mission via MissionManager. The
 * summary sub-detail changes only once that mini-game counts as passing.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Mission
{
    public class MioKitchenBugMission : MissionBase, IHeroineMission
    {
        public MissionSummaryData _summaryData;

        public override Sprite TabIcon => "AchiItem_Kitchen".LoadAsset<Sprite>();

        public override MissionSummaryData SummaryData
        {
            get { return _summaryData; }
        }

        public const EventID StartEvent = EventID.Mission_Mio_Kitchen_Bug_Start;
        public const EventID EndEvent = EventID.Mission_Mio_Kitchen_Bug_End;

        public override RewardSlotData[] Rewards => new RewardSlotData[]
        {
            new RewardSlotData(ItemID.STGLight, 50),
        };

        public string MissionName => "对厨房bug求助";

        public CharacterID CharacterID => CharacterID.Mio;

        public int IncreaseFavor => 10;

        public const int NeedFavor = 10;

        /// <summary>
        /// MiniGameID decides which mini-game ending counts for this mission, and it is also the
        /// one checked for the summary. Nothing in this class assigns it, so it holds the enum's
        /// default value until set elsewhere.
        /// </summary>
        public CharacterPatternID PatternID;
        public MiniGameID MiniGameID;

        public override string HalfBody
        {
            get { return Prefab_Path + "BSMiko09"; }
        }

        /// <summary>
        /// A new list is built on every read, so each line's text is fetched from GameData at the
        /// moment DoingTalk runs.
        /// </summary>
        public List<DialogueData> DoingDialogueDatas => new List<DialogueData>()
        {
            new DialogueData()
            {
                DialogueContent = GameData.GetDialogue(DialogueID.MioMission_021),
                CharacterID = CharacterID.Mio,
                PatternID = CharacterPatternID.Miko100,
            },
            new DialogueData()
            {
                DialogueContent = GameData.GetDialogue(DialogueID.MioMission_022),
                CharacterID = CharacterID.Mio,
                PatternID = CharacterPatternID.Miko100,
            },
            new DialogueData()
            {
                DialogueContent = GameData.GetDialogue(DialogueID.MioMission_023),
                CharacterID = CharacterID.Mio,
                PatternID = CharacterPatternID.Miko100,
                IsPlayerTalk = true,
                TriggerEvents = new()
                {
                    EventID.MioKitchenBugMission_Trigger,
                }
            }
        };


        /// <summary>
        /// Three conditions must hold: Mio's favor level reaches the level MissionManager maps
        /// NeedFavor to, Mio_Find_Rabbit_1 is finished, and the mission is not yet activated.
        /// </summary>
        public override bool CanSet
            => MissionManager.Instance.GetFavorLevel(CharacterID) >=
               MissionManager.Instance.GetSetFavorLevel(NeedFavor) &&
               MissionManager.Instance.HasFinished(MissionID.Mio_Find_Rabbit_1) && !HasActivated;

        public override bool Activate()
        {
            bool activate = base.Activate();
            if (activate)
            {
                StartDetectMiniGameComplete();
            }

            return activate;
        }

        public void StartDetectMiniGameComplete()
        {
            MiniGameManager.Instance.OnMiniGameEnd += OnMiniGameEnd;
        }

        public override bool Deactivate()
        {
            bool deactivate = base.Deactivate();
            if (deactivate)
            {
                // The mini-game handler stays attached until a deactivation the base class
                // accepts.
                MiniGameManager.Instance.OnMiniGameEnd -= OnMiniGameEnd;
            }

            return deactivate;
        }

        public override void UpdateSummaryData()
        {
            // When the mini-game is not passing, the existing sub-detail is left unchanged.
            if (MiniGameManager.Instance.IsPassing(MiniGameID))
            {
                _summaryData.SubDetail = "完成";
            }
        }

        public override async UniTask Play()
        {
            await UniTask.WaitForSeconds(1.0f);
            await DialogueManager.Instance.Play(StartEvent);
        }

        /// <summary>
        /// Virtual, so subclasses can replace the mid-mission talk and the completion that follows
        /// it.
        /// </summary>
        public virtual async UniTask DoingTalk()
        {
            await UniTask.WaitForSeconds(1.0f);
            await DialogueManager.TalkAreaDialogue(DoingDialogueDatas);

            // DelayComplete is fire-and-forget, so DoingTalk finishes right after the dialogue and
            // the mission ends about two seconds later.
            DelayComplete().Forget();
        }

        public override async UniTask<bool> Complete()
        {
            return await base.Complete();
        }

        public MioKitchenBugMission()
        {
            _summaryData = new MissionSummaryData
            {
                Summary = "米奥被厨台上的bug卡住了，帮助她。",
                Detail =
                    "除掉厨房中的bug。\n" + "\n" + "『 附加任务 』\n" + "\n" + "花草地、森林，这里于老夫无恙，可魔界的我也得犯乖呢。\n" + "\n" +
                    "真的不回家了吗，魔界的事怎么办啊？"
            };
        }

        public void ShowStartTip()
        {
        }

        public void OnMiniGameEnd(MiniGameID miniGameID)
        {
            if (miniGameID == MiniGameID)
            {
                // DoingTalk is started without awaiting, so the handler returns immediately.
                // Endings of other mini-games are ignored.
                DoingTalk();
            }
        }

        public void OnMiniGameStart()
        {
        }

        public void OnMiniGameExit()
        {
        }

        public async UniTask DelayComplete()
        {
            // The false argument keeps the two second wait on scaled game time rather than real
            // time.
            await UniTask.WaitForSeconds(2.0f, false);
            await GameSystem.Instance.EventViewerManager.Play(EndEvent);   // her end scene has no scenario of its own: it is completed once played
            // Ends the mission through MissionManager by this mission's _id once the end event has
            // played.
            MissionManager.Instance.EndMission(_id);
        }
    }
}
