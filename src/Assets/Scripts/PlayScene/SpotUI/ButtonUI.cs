/*
 * Spot button that adds a hover highlight to the base label and availability setup.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene
{
    public class ButtonUI : ButtonUIBase, IPointerEnterHandler, IPointerExitHandler
    {
        [Space]
        [SerializeField] public GameObject _highlightObject;

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Non-interactable buttons get no highlight, but leaving always clears it.
            if (_button.interactable)
            {
                _highlightObject.SetActive(true);
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _highlightObject.SetActive(false);
        }

        /// <summary>
        /// Starts hidden each time the button becomes active.
        /// </summary>
        public void OnEnable()
        {
            _highlightObject.SetActive(false);
        }
    }
}
