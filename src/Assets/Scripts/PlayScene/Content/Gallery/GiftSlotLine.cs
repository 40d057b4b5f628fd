/*
 * Fills a row of gift slots with item IDs and wires each slot's click. A click shows that item in
 * the gift info panel and leaves only that slot highlighted, across this row and the gift UI's
 * owned-item slots. It also hooks the gift button so that every highlight clears once the gift is
 * given.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public partial class GiftSlotLine : MonoBehaviour, IInitializable<GiftUI, List<ItemID>>
    {
        [SerializeField] public CanvasGroup CanvasGroup;
        [SerializeField] public GiftSlot[] _slots;

        public int SlotCount => _slots.Length;

        public void Init(GiftUI giftUI, List<ItemID> itemIDs)
        {

            // Only the first itemIDs.Count slots are set up, so the list must not be longer than
            // _slots or the indexing throws.
            for (int i = 0; i < itemIDs.Count;i++)
            {
                // A copy made on each pass, so each listener keeps its own slot index instead of
                // the loop's final value.
                int index = i;
                _slots[index].Init(itemIDs[index]);
                _slots[index].OnClickEvent.AddListener(() =>
                {
                    giftUI._giftInfo.Init(giftUI._giftCharacter, _slots[index].ItemID);
                    // This must come after GiftInfo.Init, which clears the gift button's
                    // listeners; added before it, this listener would be wiped.
                    giftUI._giftInfo._giftButton.OnClickEvent.AddListener(() =>
                    {
                        for (int _i = 0; _i < giftUI._gotItemSlots.Length; _i++)
                        {
                            giftUI._gotItemSlots[_i].StopCoroutines();
                            giftUI._gotItemSlots[_i].Unselect();
                        }

                        for (int _i = 0; _i < _slots.Length; _i++)
                        {
                            _slots[_i].StopCoroutines();
                            _slots[_i].Unselect();
                        }
                    });

                    for (int j = 0; j < giftUI._gotItemSlots.Length; j++)
                    {
                        giftUI._gotItemSlots[j].StopCoroutines();
                        giftUI._gotItemSlots[j].Unselect();
                    }

                    for (int j = 0; j < _slots.Length; j++)
                    {
                        _slots[j].StopCoroutines();
                        _slots[j].Unselect();
                    }
                    _slots[index].Select();
                });
            }
        }
    }
}
