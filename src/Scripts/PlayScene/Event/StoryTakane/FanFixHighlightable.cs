/*
 * Lit and unlit by the highlight handler through IsHighlighted; a click while lit reports FanFix
 * to the moving screen's interaction and then fires OnClick.
 */
using Obmelia;
using SH.Data;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace SH.UI
{
    // The broken fan in the living room: when lit, a click starts its repair
    public class FanFixHighlightable : MonoBehaviour, IHighlightable, IPointerClickHandler
    {
        [SerializeField] public GameObject _highlight;
        public readonly UnityEvent OnClick = new();
        public bool _isHighlighted;

        public SectorHighlightableID HighlightableID => SectorHighlightableID.FanFix;

        public bool IsHighlighted
        {
            get => _isHighlighted;
            // The field changes even without a highlight object, so click gating still works.
            set { _isHighlighted = value; if (_highlight != null) _highlight.SetActive(value); }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!_isHighlighted) return;
            // The screen's interaction runs before any OnClick listener.
            UIManager.Instance.MovingScreen.Interact(HighlightableID);
            OnClick.Invoke();
        }
    }
}
