/*
 * Handles hover and click on the laptop's dirty state, which covers for a Laptop owner given
 * through Init. Sprites are picked for the current time of day from two serialized maps, so Show
 * resets to the normal sprite and hover swaps in the highlight one. A click plays the cutscene for
 * the current time. Only when that cutscene reports true does the click mark the bubble Cleaned,
 * show the owner, hide this object and announce OnMessyRoutineCleaned with the laptop as payload.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.AsamiRoom
{
    public partial class DirtyLaptop : MonoBehaviour, IShowable, IInitializable<Laptop>, IPointerEnterHandler,
        IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public SpriteRenderer _spriteRenderer;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField] public SerializedDictionary<TimeID, Sprite> _highlightSprites;

        [Space] [SerializeField] public InteractBubble _bubble;

        public Laptop _laptop;
        /// <summary>
        /// Looked up on each access, so a time change between Show and hover picks the new time's
        /// sprite.
        /// </summary>
        public Sprite NormalSprite => _normalSprites[DataManager.Instance.PlayerDataModule.CurrentTime];
        public Sprite HighlightSprite => _highlightSprites[DataManager.Instance.PlayerDataModule.CurrentTime];

        public bool _interactable;

        public bool Interactable
        {
            get => _interactable;
            set => _interactable = value;
        }

        public void Init(Laptop laptop)
        {
            _laptop = laptop;
        }

        public void Show()
        {
            gameObject.SetActive(true);
            _spriteRenderer.sprite = NormalSprite;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        #region Trigger

        #region Hover

        /// <summary>
        /// Hover and click do nothing while Interactable is false, and the current sprite stays as
        /// it is.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (Interactable is false)
                return;

            _spriteRenderer.sprite = HighlightSprite;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (Interactable is false)
                return;

            _spriteRenderer.sprite = NormalSprite;
        }

        #endregion

        #region Click

        public async void OnPointerClick(PointerEventData eventData)
        {
            if (Interactable is false)
                return;

            var currentTime = DataManager.Instance.PlayerDataModule.CurrentTime;

            // Times other than Morning, Afternoon or Evening give false without starting a
            // cutscene, so the click leaves everything as it was.
            var trigger = currentTime switch
            {
                TimeID.Morning => await CutSceneTools.StartCutSceneAndWait(ObmeliaConstants.Cutscene.Laptop__Morning_01),
                TimeID.Afternoon => await CutSceneTools.StartCutSceneAndWait(ObmeliaConstants.Cutscene.Laptop__Afternoon_01),
                TimeID.Evening => await CutSceneTools.StartCutSceneAndWait(ObmeliaConstants.Cutscene.Laptop__Evening_01),

                _ => false
            };

            if (trigger)
            {
                ConversationManager.Instance.SetStateAndSave(_bubble, ConversationState.Cleaned);
                _laptop.Show();
            }
            else
            {
                // A false cutscene result keeps the dirty laptop visible and sends no event.
                return;
            }

            // This object hides after the owner is shown, and listeners then receive the laptop
            // object that replaced it.
            Hide();
            EventManager.Notify(EventManager.EventKey.OnMessyRoutineCleaned, _laptop);
        }

        #endregion

        #endregion
    }
}
