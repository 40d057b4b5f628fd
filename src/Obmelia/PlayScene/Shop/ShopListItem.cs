/*
 * Abstract base for shop list cells: a clickable button bound to one shop, tab and item. Init
 * fills the item sprite and the badge sprites. ApplyLocalizeData waits one frame, writes the
 * localized item name into every name text and copies the price-number format flag from common
 * data. Subclasses add price, stock or owned-count texts on top of this.
 */
using Cysharp.Threading.Tasks;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Shop
{
    public abstract partial class ShopListItem : AdvButton, IInitializable<ShopBase, int, ItemID>, ILocalizable, IRefreshable
    {
        [SerializeField] public Image _itemImage;
        [SerializeField] public Image[] _badgeImages;
        [SerializeField] public Text[] _itemNameTexts;
        [SerializeField] public Text[] _priceTexts;

        public ShopBase _shop;
        public int _tabID;
        public ItemID ItemID { get; set; }

        //[------------------------]
        //[          Init          ]
        //[------------------------]
        #region INIT
        public void Init(ShopBase shop, int tabID, ItemID itemID)
        {
            _shop = shop;
            _tabID = tabID;
            ItemID = itemID;

            // The item sprite is looked up by the item ID's integer value.
            var code = (int)itemID;
            _itemImage.sprite = K.Sprite.Item.Get(code);
            // Every badge image gets the same sprite, looked up by item ID.
            L.Refresh(_badgeImages.Length, (i) => { _badgeImages[i].sprite = K.Sprite.Badge.GetAsset(itemID); });
        }
        #endregion INIT

        //[------------------------]
        //[          Cell          ]
        //[------------------------]
        #region CELL
        public virtual async UniTask ApplyLocalizeData()
        {
            await UniTask.Yield();

            var data = L.ITEM.Get(ItemID);
            L.RefreshTexts(_itemNameTexts, (text) => { text.text = data.NameKR; });

            ConvertToKoreanNumber = L.COMMON.GET.CommonItem.UseKoreanNumberOfPriceIcon;
        }

        /// <summary>
        /// Base cells report no change. ShopTabPage.Refresh ORs these results.
        /// </summary>
        public virtual bool Refresh() => false;
        #endregion CELL
    }
}
