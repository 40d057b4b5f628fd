/*
 * Handles the clean pan: while it is interactable, hovering shows the interact bubble and a click
 * starts the normal-pan mini-game through the global fade.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.Kitchen
{
    public class NormalPan : MonoBehaviour, IShowable, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public InteractBubble _bubble;
        
        public bool _interactable;
        
        public bool Interactable
        {
            get => _interactable;
            set
            {
                _interactable = value;
                _bubble.Hide();
            }
        }

        public void Show()
        {
            Interactable = true;
        }

        public void Hide()
        {
            Interactable = false;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!Interactable) return;

            _bubble.Show();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (!Interactable) return;
            
            _bubble.Hide();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!Interactable) return;

            // The pan stays non-interactable after the click. The sequence is not awaited, and
            // only a later Show or Pan's Interactable setter turns the pan back on.
            Interactable = false;

            GlobalFadeManager.Instance.StartSequence(() => MiniGameUtility.StartGame(MiniGameID.MINI_NORMAL_PAN, this));
        }
    }
}
