/*
 * Clickable dish washer view that swaps to a highlight sprite on hover and picks one of three
 * outcomes on click. If mission A041 is activated, it hides the owning DishWasher and awaits the
 * sector unlock UI. Otherwise, if play data says the washer needs a run, it starts a run.
 * Otherwise it plays one talk line. Init must supply the owning DishWasher before a click in the
 * mission case can hide it, and every pointer handler does nothing while Interactable is false.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Hotel.Kitchen
{
    public partial class OpenedDishWasher : MonoBehaviour, IShowable, IInitializable<DishWasher>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        #region Cache
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public Sprite _normalSprite;
        /// <summary>
        /// Swapped in by OnPointerEnter and replaced by _normalSprite in OnPointerExit.
        /// </summary>
        [SerializeField] public Sprite _highlightSprite;

        [Space, SerializeField] public InteractBubble _bubble;
        #endregion

        #region Field
        public DishWasher _dishWasher;
        public bool _interactable;
        #endregion

        #region Property

        public bool Interactable
        {
            get => _interactable;
            set => _interactable = value;
        }
        #endregion

        #region Init
        public void Init(DishWasher dishWasher)
        {
            _dishWasher = dishWasher;
        }
        #endregion

        #region Show & Hide
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
        #endregion

        #region EventHandler
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!Interactable)
                return;

            _spriteRenderer.sprite = _highlightSprite;
            SoundManager.Inst.Play("SFX/Object/sfx_com_object_equip_01");
        }

        /// <summary>
        /// The exit only restores the normal sprite while interactable; if Interactable becomes
        /// false during a hover, the highlight sprite stays.
        /// </summary>
        public void OnPointerExit(PointerEventData eventData)
        {
            if (!Interactable)
                return;

            _spriteRenderer.sprite = _normalSprite;
        }

        public async void OnPointerClick(PointerEventData eventData)
        {
            if (!Interactable)
                return;

            var missionDTO = TodayTownMission.GetCurMission(MissionID.A041);

            // The order of the checks sets the priority: an activated A041 mission wins over a
            // pending run, and the dialogue plays only when neither applies.
            if (missionDTO.MissionState == MissionState.Activated)
            {
                // The whole dish washer is hidden before the unlock UI is awaited, so it is not
                // visible while that UI runs.
                _dishWasher.Hide();
                await HotelDidUI.UnlockSector(missionDTO);
            }
            else if (PlayDataProxy.Instance.NeedDishWasherRun.Value)
                RunDishWasher();
            else
            {
                // A new DTO is built on every click from the same three dialogue IDs, so each
                // click asks a fresh DTO for its next dialogue.
                var dialogueDTO = new DialogueDTO(DialogueID.None, new []{ DialogueID.MIS_Talk_G_DishWasher_00, DialogueID.MIS_Talk_G_DishWasher_01, DialogueID.MIS_Talk_G_DishWasher_02 });
                var kioskDialogueData = dialogueDTO.GetNextDialogueData();
                await DialogueManager.TalkAreaDialogue(kioskDialogueData);
            }
        }
        #endregion
    }
}
