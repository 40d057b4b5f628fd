/*
 * Shows a chosen gift item's name, image, description and favor change for a character, and arms
 * the gift button to apply it. Init(GiftUI) must run first, because the button's handler calls
 * back into that GiftUI after updating saved favor and item count.
 */
using Cysharp.Threading.Tasks;
using Obmelia.BattleScene;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class GiftInfo : MonoBehaviour, IInitializable<GiftUI>, IInitializable<CharacterID, ItemID>, ILocalizable
    {
        [SerializeField] public Text _itemNameText;
        [SerializeField] public Image _itemImage;
        [SerializeField] public Text _itemDescriptionText;

        [Space]
        [SerializeField] public Slider _currentFavorSlider;
        [SerializeField] public Slider _afterFavorSlider;

        [Space]
        [SerializeField] public AdvButton _giftButton;
        [SerializeField] public Text _giftButtonText;

        public GiftUI _giftUI;

        public void Init(GiftUI giftUI)
        {
            _giftUI = giftUI;
        }

        public void Init(CharacterID characterID, ItemID itemID)
        {
            int currentFavorValue = SaveManager.Instance.GetFavor(characterID);
            // Favor is shown on a 0–1 slider as favor / 100, so 40 gives 0.4.
            _currentFavorSlider.value = currentFavorValue / 100f;

            ItemInfo itemInfo = ItemInfoList.Instance.GetData(itemID);
            _itemNameText.text = itemInfo._itemLocalTable._name;
            // WaitForCompletion blocks the caller until the sprite has loaded.
            _itemImage.sprite = Addressables.LoadAssetAsync<Sprite>(itemInfo._itemImageName).WaitForCompletion();
            _itemDescriptionText.text = itemInfo._itemLocalTable._description;
            // Cleared so that repeated item choices don't stack gift actions; GiftSlotLine adds
            // its own listener right after this call.
            _giftButton.OnClickEvent.RemoveAllListeners();
            _giftButton.OnClickEvent.AddListener(() =>
            {
                SaveManager.Instance.AddFavor(characterID, itemID);
                SaveManager.Instance.ConsumeItemCount(itemID);
                _ = _giftUI.AfterGift();
            });

            string favorValueTextColor = itemInfo._favorValue > 0 ? "#FF7180" : "#DFE3E6";
            // Previews favor after the gift: a current favor of 40 and an item value of 15 give
            // 0.55.
            _afterFavorSlider.value = (itemInfo._favorValue + currentFavorValue) / 100f;
            // Appends to the description assigned above, so it doesn't pile up across calls; one
            // color marks positive values and the other marks zero or negative ones.
            _itemDescriptionText.text += $"<color={favorValueTextColor}> {itemInfo._favorValue} {TextManager.GetText("$LOVE_POINT_UNIT")}</color>";
        }
        public async UniTask ApplyLocalizeData()
        {
            _giftButtonText.text = TextManager.GetText("$BUTTON_GIFT");
            await UniTask.CompletedTask;
        }
    }
}
