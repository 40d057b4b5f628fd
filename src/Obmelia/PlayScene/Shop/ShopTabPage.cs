/*
 * One tab's page of shop cells, built from the shop's item list for its tab ID. SetListItem
 * returns all current cells to a pool, then fetches or clones one cell per item. Each cell is
 * parented under the list, bound to its item and wired to send its click to the shop's buy/sell
 * request. An empty tab shows a placeholder instead. OnEnable rebuilds the list and starts
 * localization whenever the page is activated, so Init must have set the shop by then. Refresh
 * runs every cell's refresh and reports whether any of them changed.
 */
using Cysharp.Threading.Tasks;
using Gpm.Ui;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Shop
{
    public partial class ShopTabPage : MonoBehaviour, IInitializable<ShopBase, int>, ILocalizable, IRefreshable
    {
        [SerializeField] public ShopListItem _listItem;
        [SerializeField] public RectTransform _listItemParent;
        [SerializeField] public Transform _listItemPoolParent;
        [Space(K.FLCS)]
        [SerializeField] public GameObject _emptyCounter;
        [SerializeField] public Text _emptyCounterText;
        [SerializeField] public ShopCounter _counter;

        public ShopBase _shop;
        public int _tabID;
        /// <summary>
        /// Holds cells between rebuilds. When Fetch hands its callback null, a new cell is cloned
        /// from the prefab.
        /// </summary>
        public readonly ObjectPool<ShopListItem> ListItemPool = new ObjectPool<ShopListItem>();
        /// <summary>
        /// Cells currently shown, in the order they were fetched. SetListItem clears and refills
        /// it.
        /// </summary>
        public readonly List<ShopListItem> ActiveListItems = new List<ShopListItem>();

        //[------------------------]
        //[          Init          ]
        //[------------------------]
        #region INIT
        public void Init(ShopBase shop, int tabID)
        {
            _shop = shop;
            _tabID = tabID;
        }
        #endregion INIT

        //[------------------------]
        //[          Misc          ]
        //[------------------------]
        #region MISC
        public async UniTask ApplyLocalizeData()
        {
            await UniTask.Yield();

            var a = ActiveListItems.Count;
            // Cells are localized one after another, each awaited, before the counter and the sort
            // hook run.
            for (var i = 0; i < a; ++i)
                await ActiveListItems[i].ApplyLocalizeData();

            if (_counter != null)
            {
                await _counter.ApplyLocalizeData();
            }

            // The sort hook is static and runs only if something has subscribed. It receives this
            // page.
            ShopItemControl.OnSortListItem?.Invoke(this);
        }

        public void SetListItem()
        {
            var tabItems = _shop.GetTabItems(_tabID);
            var itemCount = tabItems.Length;

            void OnSortListItem(ShopListItem listItem)
            {
                listItem.transform.SetParent(_listItemPoolParent, false);
                listItem.gameObject.SetActive(false);
                listItem.transform.localPosition = Vector3.zero;
                ListItemPool.Free(listItem);
            }
            // Every current cell goes back to the pool before the new list is built, so cells are
            // reused rather than cloned again.
            var a = ActiveListItems.Count;
            for (var i = 0; i < a; ++i)
            {
                var activeListItem = ActiveListItems[i];
                // The loop stops at the first null entry. The list is cleared afterwards
                // regardless.
                if (activeListItem == null)
                    break;

                OnSortListItem(activeListItem);
            }
            ActiveListItems.Clear();

            // An empty tab shows the placeholder with the shop's empty text and returns without
            // touching the counter.
            if (itemCount == 0)
            {
                _emptyCounterText.text = _shop.EmptyText;
                _emptyCounter.SetActive(true);
                return;
            }

            for (var i = 0; i < itemCount; ++i)
            {
                ListItemPool.Fetch((listItem) =>
                {
                    void OnSortListItem_0(ShopListItem _listItem)
                    {
                        _listItem.transform.SetParent(_listItemParent, false);
                        _listItem.gameObject.SetActive(true);
                        _listItem.transform.localPosition = Vector3.zero;

                        // Listeners are replaced, not added, so a reused cell raises one buy/sell
                        // request per click instead of one per reuse.
                        _listItem.onClick.RemoveAllListeners();
                        _listItem.onClick.AddListener(UniTask.UnityAction(async () =>
                        {
                            _shop.RequestBuySell(_listItem);
                        }));
                    }
                    ShopListItem OnCreateListItem_0()
                    {
                        var newListItem = Instantiate(_listItem);
                        OnSortListItem_0(newListItem);
                        return newListItem;
                    }
                    if (listItem == null)
                        listItem = OnCreateListItem_0();
                    else
                        OnSortListItem_0(listItem);

                    // Reading tabItems[i] here depends on Fetch running the callback before the
                    // loop advances, because the loop variable i is shared across iterations.
                    var itemID = tabItems[i];
                    listItem.Init(_shop, _tabID, itemID);
                    listItem.name = itemID.ToString();
                    ActiveListItems.Add(listItem);
                });
            }

            // Reached only when the tab has items: the counter is handed to this page and the
            // placeholder is hidden.
            _shop.Counter.TakeOut(_counter);
            _emptyCounter.SetActive(false);
        }
        #endregion MISC

        //[--------------------------]
        //[          Refresh          ]
        //[--------------------------]
        #region REFRESH
        public bool Refresh()
        {
            var isRefresh = false;
            var a = ActiveListItems.Count;
            for (var i = 0; i < a; ++i)
                isRefresh |= ActiveListItems[i].Refresh();

            return isRefresh;
        }
        #endregion REFRESH

        //[---------------------------]
        //[          Misc 2          ]
        //[---------------------------]
        #region MISC 2
        public void OnEnable()
        {
            SetListItem();
            // Localization is started but not awaited. The list is built first so that the active
            // cells exist when localization iterates them.
            _ = ApplyLocalizeData();
        }

        public bool IsExistsTabItem(ItemID itemID)
        {
            // A linear scan of the tab's items. It returns false for an empty tab.
            var tabItems = _shop.GetTabItems(_tabID);
            var itemCount = tabItems.Length;

            var isExistsTabItem = false;
            for (var i = 0; i < itemCount; i++)
            {
                if (itemID == tabItems[i])
                {
                    isExistsTabItem = true;
                    break;
                }
            }

            return isExistsTabItem;
        }
        #endregion MISC 2
    }
}
