/*
 * A row of fixed slots filled from a list of fish IDs. Init first clears and reactivates every
 * slot, rebinding its pointer-down to open the popup. It then fills the first fishIDs.Count slots,
 * leaving the rest as visible empty cells.
 */
using Obmelia.PlayScene.Content.Fishing;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public class FishIllustrationSlotLine : MonoBehaviour, IInitializable<FishIllustration, List<FishID>>
    {
        [SerializeField] public CanvasGroup CanvasGroup;

        [SerializeField] public FishIllustrationSlot[] _slots;
        public int SlotCount => _slots.Length;

        public void Init(FishIllustration fishIllustration, List<FishID> fishIDs)
        {
            for (int i = 0; i < _slots.Length; i++)
            {
                // The index is copied so each lambda captures its own slot rather than the final
                // loop value.
                int index = i;

                _slots[i].Init(FishID.Unknown);
                _slots[i].gameObject.SetActive(true);

                // Listeners are cleared first because Refresh calls this Init again on reused
                // rows.
                _slots[i].onPointerDown.RemoveAllListeners();
                _slots[i].onPointerDown.AddListener(() => fishIllustration.ShowPopup(_slots[index]));
            }

            // fishIDs must hold no more entries than _slots; Refresh passes at most 8 per row.
            for (int i = 0; i < fishIDs.Count; i++)
            {
                _slots[i].Init(fishIDs[i]);
            }
        }
    }
}
