/*
 * Shows details for a cook item. Init(ItemID) sets the item's sprite and rebuilds one pooled
 * ingredient slot per base required item, filling each from the ingredient data map. The
 * parameterless Init instead takes the image from the current cook data's recipe and sets the
 * have-count and description texts. Slots from an earlier call go back to SlotPool before new ones
 * are taken, so repeated calls reuse the same slot objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#nullable disable

namespace Obmelia.PlayScene
{
    public class CookUIInfoPanel : MonoBehaviour, IInitializable, IInitializable<ItemID>
    {
        [SerializeField] public RectTransform RectTransform;
        [SerializeField] public CanvasGroup CanvasGroup;

        [Space]
        [SerializeField] public Text _cookNameText;
        [SerializeField] public Image _cookImage;
        [SerializeField] public Text _cookIHaveText;
        [SerializeField] public Text _cookDescriptionText;

        [Space]
        [SerializeField] public Text _ingredientText;
        [SerializeField] public CookUIIngredientSlot _slotPrefab;
        [SerializeField] public RectTransform _slotParent;
        [SerializeField] public Transform _slotPoolParent;

        public readonly ObjectPool<CookUIIngredientSlot> SlotPool = new();
        public readonly List<CookUIIngredientSlot> ActiveSlots = new();

        public void Init()
        {
            var data = DataManager.CookData;

            _cookImage.sprite = data.Recipe.Sprite;
            var itemQuantityCount =
                DataManager.Instance.Item.UseItemCount(ItemID.NONE);
            // Picks key suffix 8 when the count is below 1 and 7 otherwise; for example, a count
            // of 0 gives 7 + 1 = 8.
            bool condition = itemQuantityCount < 1;
            _cookIHaveText.text =
                $"{Localization.GetText($"단어_JPN_03_다음_{7 + (condition ? 1 : 0)}")} / {Localization.GetText($"단어_JPN_03_다음_1")}";
            _cookDescriptionText.text = "Description";
        }

        public void Init(ItemID cookItemID)
        {
            _cookImage.sprite = DataManager.ItemData[cookItemID].Sprite;

            foreach (var activeSlot in ActiveSlots)
                SlotPool.Return(activeSlot);
            ActiveSlots.Clear();

            foreach (var item in cookItemID.BaseRequiredItems)
                ActiveSlots.Add(SlotPool.Get(_slotPrefab, _slotParent));
            for (int i = 0; i < ActiveSlots.Count; i++)
            {
                var slot = ActiveSlots[i];
                // The key is the item ID plus the slot index shifted 16 bits left, so slot 0 uses
                // the ID itself and slot 1 adds 65536. The map must hold an entry for every index
                // below the number of base required items.
                var data = DataManager.CookingIngredientDataMap[cookItemID + ((ulong)i << 16)];
                slot.Init(data);
            }
        }
    }
}
