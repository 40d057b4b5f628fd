/*
 * Shows a player-room statue once the DoneOpenPandora variable is set. An interact bubble is shown
 * on pointer enter and hidden on pointer exit.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Home.PlayerRoom
{
    public partial class FoxStatue : SpotObject, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public InteractBubble _bubble;

        public bool _interactable;

        /// <summary>
        /// Show hides the statue for as long as this variable is false.
        /// </summary>
        public bool CanShow => Variables.Get<bool>(VariableID.DoneOpenPandora);

        public bool BubbleShow => _bubble.gameObject.activeSelf;

        public override bool Interactable
        {
            get => _interactable;
            set
            {
                // Only the flag is stored; setting it changes no visuals and leaves the bubble
                // alone.
                _interactable = value;
            }
        }

        public override void Show()
        {
            if (CanShow == false)
            {
                Hide();
                return;
            }

            BoxCollider2D.enabled = true;
            SkeletonGraphic.enabled = true;
            _bubble?.Show();
            _bubble?.gameObject.SetActive(BubbleShow);
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _bubble?.Show();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _bubble?.Hide();
        }

        public void OnPointerClick(PointerEventData eventData)
        {

        }
    }
}
