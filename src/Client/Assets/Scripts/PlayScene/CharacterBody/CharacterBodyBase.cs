/*
 * Base class of the character bodies. It owns the speech bubble, exposes which actions the
 * character allows and runs the click interaction. Init must run first, because it sets
 * CharacterID and creates the bubble that SetBubble and UpdateBubble drive. UpdateBubble picks one
 * bubble by a fixed precedence of scene, escape state, time and availability. Interact branches on
 * how many interaction UI entries the stored CharacterData holds; it plays dialogues from
 * _talkDialogueDatas and scene presentations and, for mission steps, advances the character's
 * mission step. Subclasses override the name, the gates, the dialogue lists or Interact itself.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Obmelia.PlayScene
{
    public abstract partial class CharacterBodyBase : MonoBehaviour, ICharacterBody, IInitializable<CharacterID>
    {
        /// <summary>
        /// Init replaces this with a newly instantiated bubble, so any value assigned in the
        /// inspector is overwritten.
        /// </summary>
        [SerializeField]
        public CharacterBubble _bubble;
        public CharacterID CharacterID;
        /// <summary>
        /// UpdateBubble, InteractionDatas and the Interactable setter use this field directly;
        /// subclasses that override only the Interactable getter don't change it.
        /// </summary>
        public bool _interactable = true;
        /// <summary>
        /// Interact and HouseworkCharacterBodyBase look up entries here by DialogueType with First,
        /// which throws when no entry of that type exists; readonly fixes only the list reference.
        /// </summary>
        public readonly List<DialogueData> _talkDialogueDatas = new();
        public readonly List<DialogueData> _voiceDialogueDatas = new();
        
        public abstract string HalfBodyName { get; }

        public virtual bool Interactable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _interactable;
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _interactable = value;
        }
        
        public virtual bool CanSetDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => CharacterID is not CharacterID.Hiori;
        }

        public virtual bool CanSetMission
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => CharacterID is not CharacterID.Hiori and not CharacterID.Takane;
        }
        
        /// <summary>
        /// True only for Mio, and only while both Mio's and Asami's affinity grades are LikingX or
        /// above; Heroine.UpdateBubble uses it to choose the GiftReaction event bubble.
        /// </summary>
        public bool CanCouple
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get =>
                CharacterID is CharacterID.Mio &&
                Managers.Object.Pc.Character1Data.MioData.AffinityGrade >= AffinityGradeType.LikingX &&
                Managers.Object.Pc.Character2Data.AsamiData.AffinityGrade >= AffinityGradeType.LikingX;
        }
        
        /// <summary>
        /// Builds a new list on every get: one ChangeInteraction entry while _interactable is true,
        /// otherwise an empty list.
        /// </summary>
        public virtual List<InteractionUIData> InteractionDatas
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get  => _interactable ? new() { InteractionUIData.ChangeInteraction } : new();
        }
        
        /// <summary>
        /// Empty by default; AsamiBody, MioBody and the housework bodies override both with lookups
        /// by the current time type.
        /// </summary>
        public virtual List<DialogueData> GiftReactionDialogueDatas { get; } = new();
        public virtual List<DialogueData> TalkDialogueDatas { get; } = new();
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Init(CharacterID characterID)
        {
            CharacterID = characterID;

            // The bubble goes under the nearest Canvas found from this body, not under the body
            // itself, and is initialised with the same id.
            GameObject bubblePrefab = Managers.Resource.Load<GameObject>("CharacterBubble");
            GameObject bubbleObject = Instantiate(bubblePrefab, transform.GetComponentInParent<Canvas>().transform);
            _bubble = bubbleObject.GetComponent<CharacterBubble>();
            _bubble.Init(characterID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool SetBubble(CharacterBubbleType type)
        {
            return _bubble.SetBubble(type);
        }
        
        /// <summary>
        /// Each call sets exactly one bubble, by precedence: a toilet or shower scene gives
        /// Default, the runaway watch state gives Runaway, ready-to-escape outside the two
        /// weekend-night date times gives Default, and otherwise availability chooses TalkAble or
        /// Default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void UpdateBubble()
        {
            //화장실, 샤워실 씬에서는 대화가능 상태를 날려줌
            string currentScene = Managers.Scene.CurrentScene.name;
            if (currentScene is nameof(Define.Scene.ToiletScene) || currentScene is nameof(Define.Scene.ShowerScene))
            {
                SetBubble(CharacterBubbleType.Default);
                return;
            }
            
            CharacterData data = Managers.Object.Pc.GetCharacterByCharacterIDWithoutClone(CharacterID);

            //가출 상태면 업뎃말풍선 (상태관계없이 최우선으로 보이게)
            bool isRunaway = data.EscapeState is CharacterEscapeState.EscapeWatch;
            if (isRunaway)
            {
                SetBubble(CharacterBubbleType.Runaway);
                return;
            }
            
            // E.g. EscapeReady at DateWeekendNightI makes isOutside false, so the character can
            // still show TalkAble.
            bool isOutside = GameData.Instance.TimeID is not TimeID.DateWeekendNightI && GameData.Instance.TimeID is not TimeID.DateWeekendNightII && data.EscapeState is CharacterEscapeState.EscapeReady;
            
            //외출 상태면 대화가능 상태를 날려줌 -> 평일 오후 시간 상태에서 비번 or 도망갔을 때를 판단하는 부분
            if (isOutside)
            {
                SetBubble(CharacterBubbleType.Default);
                return;
            }
            
            //대화 가능한 상태라면 대화가능 말풍선 출력
            bool isInteractable = _interactable && Managers.Event.UnavailableCharacterIDList.Contains(CharacterID) is false;
            SetBubble(isInteractable ? CharacterBubbleType.TalkAble : CharacterBubbleType.Default);
        }

        /// <summary>
        /// Only the CommChat_MBad_GetOut check comes before the count branches; when UIDatas has
        /// neither 1 nor 2 entries, nothing else happens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual async UniTask Interact()
        {
            //컴챗 장면에선 데이트버튼 무시하고 자체 버튼을 누르도록
            string mio = AssetUtil.GetCharacterAssetName(CharacterID.Mio);
            // The presentation name is built from Mio's asset name even though this branch runs
            // only for Asami.
            if (Managers.ScenePresentation.Name is ScenePresentationName.CommChat_MBad_GetOut && CharacterID is CharacterID.Asami)
            {
                await Managers.ScenePresentation.PlayAsync($"CommChat_{mio}FirstKnockDoor");
                return;
            }

            //캐릭터별 인터랙션 UI 갯수에 따라 행동 분기
            CharacterData data = Managers.Object.Pc.GetCharacterByCharacterIDWithoutClone(CharacterID);

            // The count comes from the stored CharacterData, not from this body's InteractionDatas
            // property.
            bool isChangeInteraction = data.InteractionData.UIDatas.Count is 1;
            if (isChangeInteraction)
            {
                // A mission is offered when the table has a step one past the current one; e.g.
                // step 2 looks up the key (id, 3).
                bool isGameMission = Managers.GameMission.GameMissionDTO.ContainsKey((data.CharacterID, data.GameMissionStep + 1));
                SetBubble(isGameMission ? CharacterBubbleType.GameMission : CharacterBubbleType.TalkAble);
                
                // The Talk dialogue plays first in both cases, before any mission or housework
                // presentation.
                DialogueData dialogueData = _talkDialogueDatas.First(x => x.Type is DialogueType.Talk);
                await Managers.UI.GetSceneUI<DialogueCommon>().HandleResult(dialogueData, CharacterID);
                
                string characterName = AssetUtil.GetCharacterAssetName(CharacterID);

                if (isGameMission)
                {
                    switch (CharacterID)
                    {
                        case CharacterID.Asami:
                            await Managers.ScenePresentation.PlayAsync("GameMission_FullMissionJournal");
                            break;

                        case CharacterID.Mio:
                            await Managers.ScenePresentation.PlayAsync("GameMission_FullMissionJournal");
                            
                            // Mio also plays the first-bug presentation when the offered step is
                            // of type Play.
                            bool isBugMission = Managers.GameMission.GameMissionDTO.GetItemByCharacterIDAndMissionStepCount(data.CharacterID, data.GameMissionStep + 1).GameMissionStepType is GameMissionStepType.Play;
                            if (isBugMission)
                            {
                                await Managers.ScenePresentation.PlayAsync($"GameMission_{mio}FirstBugMission");
                            }
                            
                            break;

                        default:
                            // Any other character returns here without advancing the mission step.
                            Debug.Assert(false);
                            return;
                    }
                    // the offered step is taken: it becomes the current one, and her next click offers the one after it
                    Managers.GameMission.CurrentGameMissionStep = Managers.GameMission.GameMissionDTO.GetItemByCharacterIDAndMissionStepCount(data.CharacterID, ++data.GameMissionStep);
                }
                else
                {
                    // Only Mio plays a housekeeping presentation; Asami's case does nothing after
                    // the dialogue.
                    switch (CharacterID)
                    {
                        case CharacterID.Asami:

                            break;

                        case CharacterID.Mio:
                            await Managers.ScenePresentation.PlayAsync($"HousekeepingSearch_{characterName}");
                            
                            break;

                        default:
                            Debug.Assert(false);
                            return;
                    }
                }

                return;
            }
            
            //뺨때림 or 키스
            bool isSlapOrKiss = data.InteractionData.UIDatas.Count is 2;
            if (isSlapOrKiss)
            {
                // Slap opens when every condition of the SlapOpen entry passes; TrueForAll also
                // returns true for an empty condition list.
                bool isSlapOpen = _talkDialogueDatas.First(x=> x.Type is DialogueType.SlapOpen).ConditionIDs.TrueForAll(x => Managers.Event.EventConditionCheck(x, true));
                if (isSlapOpen)
                {
                    InteractionSelectPopup popup = Managers.UI.ShowPopupUI<InteractionSelectPopup>();
                    // Interact returns once the popup is set up; HandleYesSlap runs later,
                    // detached with Forget, and Yes is passed as the popup's second action.
                    popup.Init(() => HandleYesSlap().Forget(), Yes);
                }
                else
                {
                    await HandleNoSlap();
                }
                
                async UniTask HandleYesSlap()
                {
                    SetBubble(CharacterBubbleType.Default);
                    
                    DialogueData dialogueData = _talkDialogueDatas.First(x => x.Type is DialogueType.SlapOpen);
                    await Managers.UI.GetSceneUI<DialogueCommon>().HandleResult(dialogueData, CharacterID);

                    // The fight gate uses the conditions of the Talk entry, not those of SlapOpen.
                    bool isFight = _talkDialogueDatas.First(x => x.Type is DialogueType.Talk).ConditionIDs.TrueForAll(x => Managers.Event.EventConditionCheck(x, true));
                    if (isFight)
                    {
                        InteractionSelectPopup popup = Managers.UI.ShowPopupUI<InteractionSelectPopup>();
                        popup.Init(() => HandleYesFight().Forget(), Yes);
                    }
                    else
                    {
                        await HandleNoFight();
                    }
                }

                // Both refusal paths set the Slap bubble, while the accepting paths reset it to
                // Default.
                async UniTask HandleNoSlap()
                {
                    SetBubble(CharacterBubbleType.Slap);
                    
                    DialogueData dialogueData = _talkDialogueDatas.First(x => x.Type is DialogueType.SlapClose);
                    await Managers.UI.GetSceneUI<DialogueCommon>().HandleResult(dialogueData, CharacterID);
                }

                async UniTask HandleYesFight()
                {
                    SetBubble(CharacterBubbleType.Default);
                    
                    DialogueData dialogueData = _talkDialogueDatas.First(x => x.Type is DialogueType.Talk);
                    await Managers.UI.GetSceneUI<DialogueCommon>().HandleResult(dialogueData, CharacterID);
                }

                async UniTask HandleNoFight()
                {
                    SetBubble(CharacterBubbleType.Slap);
                    
                    DialogueData dialogueData = _talkDialogueDatas.First(x => x.Type is DialogueType.TalkPreConditionFail);
                    await Managers.UI.GetSceneUI<DialogueCommon>().HandleResult(dialogueData, CharacterID);
                }
            }
            
            // Does the same as HandleYesFight; both popups can use it because it is declared
            // outside the slap branch.
            async UniTask Yes()
            {
                SetBubble(CharacterBubbleType.Default);
                
                DialogueData dialogueData = _talkDialogueDatas.First(x => x.Type is DialogueType.Talk);
                await Managers.UI.GetSceneUI<DialogueCommon>().HandleResult(dialogueData, CharacterID);
            }
        }
    }
}
