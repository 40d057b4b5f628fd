/*
 * Julia's click flow opens an insight box first: a Get result records the insight and ends the
 * interaction. Otherwise one of three branches picks the dialogue: the first sunscreen meeting, a
 * one-time special map talk, or a random start or continue talk. The chosen branch builds a
 * sequence that clears the highlight, waits for the player's interact state and any touching
 * animation, then runs the dialogue and drops its first entry. RefreshTimely reloads the dialogue
 * list and shows Julia only while she is interactable and the player is not interacting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Gpm.Ui;
using NodeCanvas.DialogueTrees;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Beach.MainSector.Julia
{
    public partial class Julia : SpotObject, ITimelyRefresh, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        /// <summary>
        /// The dialogue list currently queued for talk; the completed dialogue removes entry 0, and
        /// RefreshTimely or the talk branches reload it.
        /// </summary>
        private List<DialogueData> TalkDialogueData { get; set; }

        public List<DialogueData> TalkDialogueDatas => TalkDialogueData;

        public override void Show()
        {
            RefreshTimely();
        }
        
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!Interactable)
                return;
            
            _animator.SetBool("Highlighted", true);
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            _animator.SetBool("Highlighted", false);
        }
        
        /// <summary>
        /// Async void: exceptions here are not returned to the event system.
        /// </summary>
        public async void OnPointerClick(PointerEventData eventData)
        {
            if (!Interactable)
                return;
            
            //인사이트 이벤트 발생
            InsightDTO insightDto = await UIManager.PB.AddEmptyBoxAsync<InsightData, InsightDTO>
            (
                DataManager.Instance.Obj.Insight.Get(DataID), 
                fadeTime: 0.0f,
                isInstantChange: true
            );

            // A Get result records the insight, makes the player interact with it at no time
            // penalty, and disables Julia.
            if (insightDto.Type == InsightType.Get)
            {
                GameManager.Instance.Play.MissionTransitioner.GetInsight(insightDto);
                GameManager.Instance.Play.Player.InteractTo(insightDto.ID, penaltyTime: 0.0f);
                                    
                _animator.SetBool("Highlighted", false);
                Interactable = false;
            
                return;
            }
            
            // Defaults to a finished task so branches that start no touching animation pass
            // straight through the wait step.
            UniTask sequenceTask = UniTask.CompletedTask;
            Sequence sequence = DOTween.Sequence();
            
            
            // 일반 대화 이벤트 발생
            if (GameManager.Instance.Play.Player.IsFace && GameManager.Instance.Total.IntroChecker.GetIFlag(
                    (int)IntroType.Play_033_Beach, (int)BeachFlagID.JuliaFirstMeetSunscreen
                ))
            {
                GameManager.Instance.Play.MissionTransitioner.HavePlayerLover();
                TalkDialogueData = DataManager.Instance.Obj.Julia.Get((DataID)24).DialogueData;
                
                GameManager.Instance.Total.IntroChecker.SetIFlag((int)IntroType.Play_033_Beach, (int)BeachFlagID.JuliaFirstMeetSunscreen, 0);
            }
            // 맵 개편 특별조건 대화
            else if (DataManager.Instance.Obj.MapSpecialTalk.IsInArray((int)DataID) && !GameManager.Instance.Total.IntroChecker.GetIFlag((int)IntroType.Play_053_Beach_Main_SpecialTalk,(int)DataID))
            {
                GameManager.Instance.Total.IntroChecker.SetIFlag((int)IntroType.Play_053_Beach_Main_SpecialTalk, (int)DataID);
                
                TalkDialogueData = DataManager.Instance.Obj.Julia.Get(DataID).DialogueData;
                GameManager.Instance.Play.Player.InteractTo((int)DataID, penaltyTime: 0.0f);
            }
            else
            {
                // 다른 조각이라면 인사이트보기 제외
                List<(int index, float percent)> randDatas = DataID switch
                {
                    DataID.Julia_003 => new () { (0, 100.0f) },
                    
                    _ => DataManager.Instance.Play.Rand.JuliaStartTalkRand.Randomize()
                };
                int talkIndex = randDatas.First().index;
                
                // Reloads the dialogue when none is loaded or the index is a multiple of
                // JuliaStartTalk; index 0 always reloads.
                if (TalkDialogueData == null || talkIndex % (int)JuliaTextType.JuliaStartTalk == 0)
                    TalkDialogueData = DataManager.Instance.Obj.Julia.Get(DataID).DialogueData;

                // Calling TouchingSequence starts it now, so it runs alongside the sequence; the
                // insight index instead queues a camera scroll.
                if (randDatas.First().index  != (int)JuliaTextType.JuliaInsight)
                    sequenceTask = TouchingSequence(randDatas.First().index % (int)JuliaTextType.JuliaStartTalk == 0);
                else
                    sequence.AppendCallback(() =>
                    {
                        GameManager.Instance.Play.Camera.Main.MoveAndInteractViaScroll
                        (
                            GameManager.Instance.Play.Player,
                            transform,
                            ignoreMove: true
                        );
                    });

                // A start talk costs a 60 time penalty, a continued talk 0.
                bool isStartTalk = randDatas.First().index % (int)JuliaTextType.JuliaStartTalk == 0;
                GameManager.Instance.Play.Player.InteractTo((int)DataID, penaltyTime: isStartTalk ? 60.0f : 0.0f);
            }
            
            sequence.AppendCallback(() => _animator.SetBool("Highlighted", false));
            // The wrapped step waits until the player is interacting, then awaits the touching
            // task, so the dialogue only begins after both.
            sequence.Append(
                sequenceTask.Inject((player: GameManager.Instance.Play.Player, julia: this), InjectFunction: async (t, data) =>
                {
                    await UniTask.WaitUntil(() => data.player.State == CharacterState.Interact);
            
                    await t;
                }).AsTween());
            
            // Uses TalkDialogueData as it stands when the sequence is built.
            sequence.Append(DefaultDialogueActor.Instance.StartDialogue(TalkDialogueData).AsTween());
            // Dropping entry 0 after the dialogue makes the next talk start from the following
            // entry.
            sequence.OnComplete(() => TalkDialogueData.RemoveAt(0));
        
        }
        
        public void RefreshTimely()
        {
            TimeTask = RefreshAwait();
            
            return;
            async UniTaskVoid RefreshAwait()
            {
                TalkDialogueData = DataManager.Instance.Obj.Julia.Get(DataID).DialogueData;
                // The base Julia is always interactable; other Julias only after the first
                // sunscreen meeting flag is set.
                Interactable = DataID == DataID.Julia ||  GameManager.Instance.Total.IntroChecker.GetIFlag((int)IntroType.Play_033_Beach,(int)BeachFlagID.JuliaFirstMeetSunscreen);
                // Any Julia is non-interactable while the player is in the Interact state.
                Interactable = Interactable && GameManager.Instance.Play.Player.State != CharacterState.Interact;

                await base.Show(Interactable);
            }
        }
        
        /// <summary>
        /// Towel, a one-second pause cancelled on destroy, then oilstick; then affection rewards;
        /// then oilstick and towel again.
        /// </summary>
        private async UniTask TouchingSequence(bool isStartTalk)
        {
            await GameManager.Instance.Play.Camera.Main.MoveToTargetViaScroll
            (
                GameManager.Instance.Play.Player, 
                ignoreMove: true
            );
            
            GameManager.Instance.Play.Player.Model.LookAt(transform.position);

            await GameManager.Instance.Play.Player.Interact(InteractType.Towel);
            await UniTask.Delay(1000, cancellationToken: this.GetCancellationTokenOnDestroy());
            await GameManager.Instance.Play.Player.Interact(InteractType.Oilstick);

            // The threshold key is data ID plus textType plus this random index, so every entry in
            // one pass shares a single threshold.
            int randIndex = DataManager.Instance.Play.Rand.JuliaLoveGRand.Randomize().First().index;
            int textType = isStartTalk ? (int)JuliaTextType.JuliaStartTalk : (int)JuliaTextType.JuliaContinueTalk;

            // Each entry still marked LoveState is cleared and grants SetLoveG with the threshold,
            // but only when the player's affection has reached it.
            foreach ((DialogueData dialogueData, int affection) in 
                     TalkDialogueData.Where(dialogueData => dialogueData.LoveState).
                         Select(dialogueData => (dialogueData, DataManager.Instance.Obj.
                                                               Julia.Dialogue.Get((DataID, textType + randIndex)).Time)).
                         Where(t => GameManager.Instance.Play.Player.Affection.CharacterAffection >= t.Item2)) 
            {
                dialogueData.LoveState = false;
                GameManager.Instance.Play.Player.SetLoveG(affection);
            }
            
            await GameManager.Instance.Play.Player.Interact(InteractType.Oilstick);
            await GameManager.Instance.Play.Player.Interact(InteractType.Towel);
        }
    }
}
