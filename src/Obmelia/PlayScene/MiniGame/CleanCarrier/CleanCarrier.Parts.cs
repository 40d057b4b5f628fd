/*
 * Handles releasing a suitcase in the carrier game. Only the suitcase being dragged is handled,
 * and it is stowed when play is allowed and the slot under the pointer holds no suitcase. After a
 * stow, the game clears once every suitcase id sits in some slot. ResetForPlay empties and
 * recolours every slot, then re-inits each suitcase with its key and size.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.CleanCarrier
{
    // A suitcase released over a free slot is stowed there; all suitcases stowed clears the game
    public partial class CleanCarrier
    {
        public void DropSuitcase(Suitcase suitcase, GameObject over)
        {
            if (_draggingSuitcase != suitcase) return;
            // GetComponentInParent also finds the slot when the pointer is over one of its child
            // images.
            var slot = over != null ? over.GetComponentInParent<SuitcaseSlot>() : null;
            if (Interactable && slot != null && slot.AttachSuitcaseID == SuitcaseID.NONE)
            {
                slot.SetAttatchSuitcase(suitcase.ID);
                slot.SetSlotColor(_normalColor);
                suitcase.RectTransform.position = slot.AttachPoint.position;
                SoundManager.PlaySfx(_putAudioClip);
                // Each suitcase id must match some slot's attached id; e.g. with three suitcases,
                // the third stow clears the game.
                if (_suitCases.Keys.All(id => _suitcaseSlots.Any(s => s.AttachSuitcaseID == id))) ClearMiniGame();
            }
            // Runs on every handled release, whether or not the suitcase was stowed.
            ResetDraggingSuitcase();
        }

        public override void ResetForPlay()
        {
            Refresh();
            foreach (var slot in _suitcaseSlots)
            {
                slot.SetAttatchSuitcase(SuitcaseID.NONE);
                slot.SetSlotColor(_normalColor);
            }
            foreach (var pair in _suitCases) pair.Value.Init(this, pair.Key, pair.Value.Size);
        }
    }

    public partial class Suitcase : IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData) => _cleanCarrier.DropSuitcase(this, eventData.pointerEnter);
    }
}
