/*
 * Ando is a clickable spot in the backyard whose dialogue comes from the backyard scene's Ando
 * data, converted through StorySystem.ConvertDialogueDataToNana. Show and RefreshTimely make it
 * clickable only while the player's environment flags hold "AndoExpand". Hovering toggles the
 * sprite outline. A click plays the talk dialogue. Only on the first backyard play does it then
 * offer a yes/no choice, and a yes leads to the expand-ask dialogue.
 */
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.LightHouse.Backyard
{
    public partial class Ando : SpotObject, ITimelyRefresh, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        /// <summary>
        /// Backing store for Interactable, exposed directly with no side effects, unlike the
        /// swarm's version, which also toggles a bubble.
        /// </summary>
        public bool _interactable;

        public override bool Interactable
        {
            get => _interactable;
            set => _interactable = value;
        }
        
        /// <summary>
        /// The result is "Back" only when Nana is the active character and her HalfBody string
        /// contains "Back"; every other case, including other characters, gives "Starting".
        /// </summary>
        public string HalfBodyName => (PlayerStateSystem.CharacterID == CharacterID.Nana && PlayerStateSystem.HalfBody.Contains("Back")) ? "Back" : "Starting";

        /// <summary>
        /// Each access re-reads the backyard scene data and converts it again. The predicate
        /// matches narration entries whose Type tag is a response option or a show, hide or gesture
        /// command for the back 3D character.
        /// </summary>
        public List<DialogueData> ExpandAskDialogueDatas => StorySystem.ConvertDialogueDataToNana(((BackyardData)StorySystem.Data.SceneDatas[(int)SectorID.Backyard]).Ando.ExpandAskDialogueDatas,
                                                                                                  (dialogueData) => dialogueData is NarrationDialogueData narrationDialogueData && (narrationDialogueData.TagDict[Literal.Type] == Literal.ResponseOption ||
                                                                                                                                                                                   narrationDialogueData.TagDict[Literal.Type] == Literal.MakeBack3DCharacterGesture ||
                                                                                                                                                                                   narrationDialogueData.TagDict[Literal.Type] == Literal.ShowBack3DCharacter ||
                                                                                                                                                                                   narrationDialogueData.TagDict[Literal.Type] == Literal.HideBack3DCharacter));
        public List<DialogueData> ExpandDialogueDatas => StorySystem.ConvertDialogueDataToNana(((BackyardData)StorySystem.Data.SceneDatas[(int)SectorID.Backyard]).Ando.ExpandDialogueDatas);
        public List<DialogueData> ExpandEndDialogueDatas => StorySystem.ConvertDialogueDataToNana(((BackyardData)StorySystem.Data.SceneDatas[(int)SectorID.Backyard]).Ando.ExpandEndDialogueDatas);
        public List<DialogueData> TalkDialogueDatas => StorySystem.ConvertDialogueDataToNana(((BackyardData)StorySystem.Data.SceneDatas[(int)SectorID.Backyard]).Ando.TalkDialogueDatas);
        

        /// <summary>
        /// Interactability is recomputed from the flag on every call, so removing "AndoExpand"
        /// makes the spot unclickable on the next refresh.
        /// </summary>
        public override void Show() => Interactable = PlayerStateSystem.Instance.EnvFlags.Contains("AndoExpand");
        public void RefreshTimely() => Show();
        
        public void OnPointerEnter(PointerEventData eventData) => _spriteOutline.TurnOn();
        public void OnPointerExit(PointerEventData eventData) => _spriteOutline.TurnOff();
        /// <summary>
        /// The handler is async void, so the event system does not wait for it. The Interactable
        /// flag is not checked here.
        /// </summary>
        public async void OnPointerClick(PointerEventData eventData)
        {
            // Only the yes callback of the yes/no dialogue sets this, so it stays false whenever
            // that dialogue is skipped or answered no.
            bool yesClicked = false;
            DialogueManager.Instance.IsInteractable = false;
            await DialogueManager.Instance.PlayAfterDialogueWithEndAsync(TalkDialogueDatas, null);

            // The yes/no choice is offered only while the backyard's PlayCount is 0. On later
            // visits only the talk dialogue plays.
            if (StorySystem.Data.SceneDatas[(int)SectorID.Backyard].PlayCount == 0)
            {
                await StorySystem.ShouldPlayAsync((StorySystem.Current.Data.SceneDatas[(int)SectorID.Backyard] as BackyardData).Ando.TalkYesNoDialogueDatas,
                                                  () => { yesClicked = true; });
            }
            
            // The expand-ask dialogue follows the talk dialogue and a yes answer, in that order,
            // because each step is awaited before the next.
            if(yesClicked)
            {
                await StorySystem.ShouldPlayAsync(ExpandAskDialogueDatas);
            }
        }
    }
}
