using System;
using Obmelia;
using SH.Data;
using SH.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Sinari.UI
{
    // A place of an event's scene: the player clicks it to go there (its sector is handed on); it lights up while it waits
    // for the click; HasChange marks a place whose look the event changed
    public class EventSpot : MonoBehaviour, IHighlightable, IPointerClickHandler
    {
        [SerializeField] public SpotLocation Location = new();
        [SerializeField] public SectorHighlightableID _highlightableID;
        public bool HasChange;
        public event Action<int> onPointerClickPlayerSpot;

        public SectorHighlightableID HighlightableID => _highlightableID;
        public bool IsHighlighted { get; set; }

        public void OnPointerClick(PointerEventData eventData) => onPointerClickPlayerSpot?.Invoke(Location.Sector);
    }
}
