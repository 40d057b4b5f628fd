/*
 * Builds the play scene's item, cooking, shop and farm objects. BuildItems creates the managers
 * and windows and hands the inventory and cook windows to CommonUIManager where its slots are
 * empty. It adds buttons that open the cook window and the fisher house, then registers everything
 * in the manager list. Each window is built inactive; where it shows repeated rows, it keeps one
 * template under a deactivated pool parent (a slot line, an ingredient, a dish, a shop item). Shop
 * pages are made one per tab name, and a sell flag decides whether each page's list item and
 * counter are the sell or the buy types.
 */
using System.Collections.Generic;
using Gpm.Ui;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Content;
using Obmelia.PlayScene.ConvenienceStore.MainSector;
using Obmelia.PlayScene.LightHouse.Backyard;
using Obmelia.PlayScene.Shop;
using Obmelia.PlayScene.Shop.ConvenienceStore;
using UnityEngine;
using UnityEngine.UI;
using FisherHouseShop = Obmelia.PlayScene.Shop.FisherHouse.FisherHouse;

namespace Obmelia.Host
{
    // Items, cooking, shops and the farm: the ItemManager, the inventory and cook windows (handed to CommonUIManager),
    // the convenience store and fisher house windows under Canvas/Shops, the seal gacha, and the farm plots.
    // The store counter and the bread shelf stand in Main/Spots/ConvenienceStore/MainSector; the plots under Main/Objects.
    public static partial class Scenes
    {
        static partial void BuildItems(PlayParts parts)
        {
            // The ItemManager sits under the root and is later moved to the front of the manager
            // list.
            var items = Add<ItemManager>(parts.Root.transform, "ItemManager");
            var inventory = Inventory(parts.Canvas);
            var cook = CookUI(parts.Canvas);
            var common = parts.Root.GetComponentInChildren<CommonUIManager>(true);
            if (common != null)
            {
                // Each slot is filled only when empty, so a CommonUIManager that is already wired
                // keeps its own windows. The new windows are still built and registered as
                // managers either way, and with no CommonUIManager they are only registered.
                if (common._inventory == null) common._inventory = inventory;
                if (common._cookUI == null) common._cookUI = cook;
            }
            var cookButton = Add<Button>(parts.Canvas, "CookButton");
            Label(cookButton.transform, "Label", "Cook");
            // The listener captures this cook window, so the button opens it even when
            // CommonUIManager keeps a different one.
            cookButton.onClick.AddListener(() => cook.ShowUI());

            var shops = Add<ShopManager>(parts.Root.transform, "ShopManager");
            var shopLayer = Go(parts.Canvas, "Shops");
            // The Shops layer gets a LetterBox with IsExpanded set; every shop window built by
            // ShopUI is parented under this layer.
            shopLayer.AddComponent<LetterBox>().IsExpanded = true;
            shops._convenienceStore = ConvenienceStore(shops.transform, shopLayer.transform);
            shops._fisherHouse = FisherHouse(shops.transform, shopLayer.transform);
            // The gacha's controller goes under ShopManager, but its window goes straight onto the
            // canvas, not the Shops layer.
            shops._sealGacha = SealGacha(shops.transform, parts.Canvas);
            var fisherButton = Add<Button>(parts.Canvas, "FisherHouseButton");
            Label(fisherButton.transform, "Label", "Fisher House");
            // The button finds the fisher house through ShopManager.Inst when clicked, not through
            // the local shops variable.
            fisherButton.onClick.AddListener(() => ShopManager.Inst.FisherHouse.Open());

            var handler = parts.Root.GetComponent<PlaySceneHandler>();
            // Farm plots go under the handler's object parent when a PlaySceneHandler with one set
            // exists; otherwise a new Objects child of the root is created.
            var objects = handler != null && handler._objectParent != null ? handler._objectParent.transform : Go(parts.Root.transform, "Objects").transform;
            // A scene without a ConvenienceStoreMainSector skips the counter and the bread shelf.
            StoreObjects(parts.Root.GetComponentInChildren<ConvenienceStoreMainSector>(true));
            var farm = FarmHandler(objects, parts.Root);

            // Insert(0) puts the ItemManager ahead of every manager already in the list; the other
            // four go at its end in this order.
            parts.Manager._managers.Insert(0, items);
            parts.Manager._managers.AddRange(new MonoBehaviour[] { inventory, cook, shops, farm });
        }

        #region Inventory

        static Inventory Inventory(Transform canvas)
        {
            var ui = Add<Inventory>(canvas, "Inventory");
            var t = ui.transform;
            ui._inventoryCanvasGroup = ui.gameObject.AddComponent<CanvasGroup>();
            ui._dimImage = Add<Image>(t, "Dim");
            ui._closeButton = Add<Button>(t, "Close");
            ui._categoryIconImage = Add<Image>(t, "CategoryIcon");
            ui._categoryText = Label(t, "Category", "");
            ui._prevCategoryButton = Add<Button>(t, "Prev");
            ui._nextCategoryButton = Add<Button>(t, "Next");
            ui._lineParent = Go(t, "Lines").GetComponent<RectTransform>();
            ui._linePoolParent = Go(t, "Pool").transform;
            // Deactivating the pool parent hides the template line and its slots while the line
            // itself stays active.
            ui._linePoolParent.gameObject.SetActive(false);

            // The line is built inside the hidden pool and stored as _slotLinePrefab. It holds
            // five slots named Slot1 to Slot5, because the name uses i + 1.
            var line = Add<InventorySlotLine>(ui._linePoolParent, "Line");
            line.CanvasGroup = line.gameObject.AddComponent<CanvasGroup>();
            line._slots = new InventorySlot[5];
            for (int i = 0; i < line._slots.Length; i++)
            {
                var slot = Add<InventorySlot>(line.transform, "Slot" + (i + 1));
                slot._emptyImage = Add<Image>(slot.transform, "Empty");
                slot._selectImage = Add<Image>(slot.transform, "Select");
                // The slot's badge image object is named New.
                slot._badgeImage = Add<Image>(slot.transform, "New");
                slot._image = Add<Image>(slot.transform, "Icon");
                slot._amountText = Label(slot.transform, "Amount", "");
                line._slots[i] = slot;
            }
            ui._slotLinePrefab = line;

            var popup = Add<InventoryPopup>(t, "Popup");
            popup._canvasGroup = popup.gameObject.AddComponent<CanvasGroup>();
            popup._contentTransform = popup.GetComponent<RectTransform>();
            popup._nameText = Label(popup.transform, "Name", "");
            popup._iconImage = Add<Image>(popup.transform, "Icon");
            popup._descriptionText = Label(popup.transform, "Description", "");
            popup._useButton = Add<Button>(popup.transform, "Use");
            popup._useButtonText = Label(popup._useButton.transform, "Label", "");
            // The popup starts inactive inside the window, which is itself made inactive before
            // being returned.
            popup.gameObject.SetActive(false);
            ui._inventoryPopup = popup;
            ui.gameObject.SetActive(false);
            return ui;
        }

        #endregion

        #region Cook

        static CookUI CookUI(Transform canvas)
        {
            var ui = Add<CookUI>(canvas, "CookUI");
            var t = ui.transform;
            ui._canvasGroup = ui.gameObject.AddComponent<CanvasGroup>();
            ui._dimImage = Add<Image>(t, "Dim");
            var close = Add<Button>(t, "Close");
            // The close button is kept in no field; its only link is this listener to
            // OnCloseRequest.
            close.onClick.AddListener(ui.OnCloseRequest);

            ui._potCanvasGroup = Add<CanvasGroup>(t, "Pot");
            var pot = ui._potCanvasGroup.transform;
            ui._potRectTransform = pot.GetComponent<RectTransform>();
            ui._lightImage = Add<Image>(pot, "Light");
            ui._coverImage = Add<Image>(pot, "Cover");
            ui._fireImage = Add<Image>(pot, "Fire");
            ui._propRectTransform = Add<Image>(pot, "Prop").rectTransform;
            // Three ingredient spawn points, Spawn1 to Spawn3, stored in that array order.
            ui._ingredientSpawnPoints = new[] { Go(pot, "Spawn1").transform, Go(pot, "Spawn2").transform, Go(pot, "Spawn3").transform };
            ui._ingredientParent = Go(pot, "Ingredients").transform;
            ui._ingredientPoolParent = Go(pot, "IngredientPool").transform;
            ui._ingredientPrefab = Add<Image>(ui._ingredientPoolParent, "Ingredient");
            // The ingredient template stays hidden in its pool while _ingredientParent stays
            // visible.
            ui._ingredientPoolParent.gameObject.SetActive(false);

            ui._cookButton = Add<AdvButton>(t, "Cook");
            // The AdvButton object also gets a plain Button component, but _cookButton keeps the
            // AdvButton.
            ui._cookButton.gameObject.AddComponent<Button>();
            ui._cookButton._interactable = true;
            ui._cookButtonText = Label(ui._cookButton.transform, "Label", "");

            var info = Add<CookUIInfoPanel>(t, "Info");
            info.RectTransform = info.GetComponent<RectTransform>();
            info.CanvasGroup = info.gameObject.AddComponent<CanvasGroup>();
            info._cookNameText = Label(info.transform, "Name", "");
            info._cookImage = Add<Image>(info.transform, "Image");
            info._cookIHaveText = Label(info.transform, "Have", "");
            info._cookDescriptionText = Label(info.transform, "Description", "");
            // Apart from the Ingredients heading and the Failed text, every label in the cook
            // window starts empty.
            info._ingredientText = Label(info.transform, "Ingredients", "Ingredients");
            info._slotParent = Go(info.transform, "Slots").GetComponent<RectTransform>();
            info._slotPoolParent = Go(info.transform, "SlotPool").transform;
            info._slotPrefab = Add<CookUIIngredientSlot>(info._slotPoolParent, "Slot");
            info._slotPrefab._image = Add<Image>(info._slotPrefab.transform, "Icon");
            info._slotPrefab._iHaveText = Label(info._slotPrefab.transform, "Have", "");
            // The ingredient-slot template lives in the hidden SlotPool; _slotParent stays
            // visible.
            info._slotPoolParent.gameObject.SetActive(false);
            ui._infoPanel = info;

            var list = Add<CookUIListPanel>(t, "List");
            list.RectTransform = list.GetComponent<RectTransform>();
            list.CanvasGroup = list.gameObject.AddComponent<CanvasGroup>();
            list._itemParent = Go(list.transform, "Items").GetComponent<RectTransform>();
            list._itemPoolParent = Go(list.transform, "Pool").transform;
            var item = Add<CookUIListItem>(list._itemPoolParent, "Dish");
            item._selectPanel = Add<Image>(item.transform, "Selected").gameObject;
            item._normalPanel = Add<Image>(item.transform, "Normal").gameObject;
            item._cookImage = Add<Image>(item.transform, "Image");
            item._badgeImage = Add<Image>(item.transform, "Badge");
            item._nameTexts = new[] { Label(item.transform, "Name", "") };
            list._itemPrefab = item;
            // The dish template lives in the hidden pool; _itemParent stays visible.
            list._itemPoolParent.gameObject.SetActive(false);
            ui._listPanel = list;

            ui._failPanel = Go(t, "Fail");
            ui._failPanelCanvasGroup = ui._failPanel.AddComponent<CanvasGroup>();
            ui._smokeParticle = Add<ParticleSystem>(ui._failPanel.transform, "Smoke");
            ui._failText = Add<Image>(ui._failPanel.transform, "FailText");
            Label(ui._failText.transform, "Text", "Failed");
            // The fail panel, with its smoke and text, starts inactive.
            ui._failPanel.SetActive(false);
            // Each name becomes an empty clip named Cook plus the name; Ignite, for example, gives
            // CookIgnite in _igniteClip. The default case takes Smoke, the last name, and would
            // take any name the cases do not list.
            foreach (var clip in new[] { "Fail", "Set", "PutIngredient", "Ignite", "Boiling", "Smoke" })
            {
                var audio = new AudioClip { name = "Cook" + clip };
                switch (clip)
                {
                    case "Fail": ui._failAudioClip = audio; break;
                    case "Set": ui._setClip = audio; break;
                    case "PutIngredient": ui._putIngredientClip = audio; break;
                    case "Ignite": ui._igniteClip = audio; break;
                    case "Boiling": ui._boilingClip = audio; break;
                    default: ui._smokeClip = audio; break;
                }
            }
            ui.gameObject.SetActive(false);
            return ui;
        }

        #endregion

        #region Shops

        // The counter (on the sector's Counter object) and the bread shelf stand in the store's main sector, among its spot objects
        static void StoreObjects(ConvenienceStoreMainSector main)
        {
            if (main == null) return;
            // Reuses a Counter child if the sector has one, else creates it; Transform.Find
            // returns null on a miss, so the ?? fallback applies then.
            var counterObject = main.transform.Find("Counter") ?? Go(main.transform, "Counter").transform;
            // The counter behaviour goes on that object itself, not on a new child.
            var counter = counterObject.gameObject.AddComponent<ConvenienceStoreCounter>();
            counter._interactable = true;
            counter._bubble = Go(counterObject, "Bubble");
            var bread = Add<ConvenienceStoreSealBread>(main.transform, "SealBread");
            bread._interactable = true;
            bread._bubble = Go(bread.transform, "Bubble");
            bread._spriteRenderer = bread.gameObject.AddComponent<SpriteRenderer>();
            bread._normalSprite = new Sprite { name = "Bread" };
            bread._highlightSprite = new Sprite { name = "BreadHighlight" };
            // The list is created if missing, and the counter and bread are appended, so entries
            // already there are kept.
            main._spotObjects ??= new List<SpotObject>();
            main._spotObjects.Add(counter);
            main._spotObjects.Add(bread);
        }

        static ConvenienceStoreShop ConvenienceStore(Transform parent, Transform layer)
        {
            var shop = Add<ConvenienceStoreShop>(parent, "ConvenienceStore");
            // Three buy tabs; sell false makes each page use ShopBuyListItem and ShopBuyCounter.
            shop._shopUI = ShopUI(layer, "ConvenienceStore", new[] { "Buy", "Gift", "Story" }, sell: false);
            // The gold label is a child of the shop window, not of a page.
            shop._goldText = Label(shop._shopUI.transform, "Gold", "");
            return shop;
        }

        static FisherHouseShop FisherHouse(Transform parent, Transform layer)
        {
            var shop = Add<FisherHouseShop>(parent, "FisherHouse");
            // A single Sell tab, whose page uses a sell list item and a sell counter.
            shop._shopUI = ShopUI(layer, "FisherHouse", new[] { "Sell" }, sell: true);
            shop._goldText = Label(shop._shopUI.transform, "Gold", "");
            return shop;
        }

        // A shop window: one tab (Tabs/<name>) and one page (Pages/<name>) per tab, each page with its list and counter
        static ShopUI ShopUI(Transform layer, string name, string[] tabIDs, bool sell)
        {
            var ui = Add<ShopUI>(layer, name);
            ui._canvasGroup = ui.gameObject.AddComponent<CanvasGroup>();
            ui._dimImage = Add<Image>(ui.transform, "Dim");
            ui._tabController = Add<TabController>(ui.transform, "Tabs");
            var pages = Go(ui.transform, "Pages").transform;
            var back = Add<Button>(ui.transform, "Back");
            Label(back.transform, "Label", "Back");
            back.onClick.AddListener(ui.OnClickBack);

            // Both arrays are sized by the tab names and filled at the same index, so page i and
            // tab i share tab ID i. An empty name array gives a window with no tabs and no active
            // page.
            ui._tabs = new ShopTab[tabIDs.Length];
            ui._tabPages = new ShopTabPage[tabIDs.Length];
            for (int i = 0; i < tabIDs.Length; i++)
            {
                var page = ShopTabPage(pages, tabIDs[i], sell);
                page._tabID = i;
                // Only the first page starts active.
                page.gameObject.SetActive(i == 0);
                ui._tabPages[i] = page;

                var tab = Add<ShopTab>(ui._tabController.transform, tabIDs[i]);
                tab._tabID = i;
                tab._text = Label(tab.transform, "Label", "");
                // The Tab component's page field ties the tab to its page object.
                tab.gameObject.AddComponent<Tab>().page = page.gameObject;
                ui._tabs[i] = tab;
            }
            ui.gameObject.SetActive(false);
            return ui;
        }

        static ShopTabPage ShopTabPage(Transform pages, string name, bool sell)
        {
            var page = Add<ShopTabPage>(pages, name);
            var t = page.transform;
            page._listItemParent = Go(t, "List").GetComponent<RectTransform>();
            page._listItemPoolParent = Go(t, "Pool").transform;
            page._emptyCounter = Go(t, "Empty");
            page._emptyCounterText = Label(page._emptyCounter.transform, "Text", "");
            page._emptyCounter.SetActive(false);

            // the list item is a prefab (the page instantiates it), not a slot of the scene
            var item = Resources.CreatePrefab("Item", null, typeof(RectTransform), sell ? typeof(ShopSellListItem) : typeof(ShopBuyListItem)).GetComponent<ShopListItem>();
            item._interactable = true;
            item._itemImage = Add<Image>(item.transform, "Icon");
            item._badgeImages = new[] { Add<Image>(item.transform, "Badge") };
            item._itemNameTexts = new[] { Label(item.transform, "Name", "") };
            item._priceTexts = new[] { Label(item.transform, "Price", "") };
            // The type test fills only the chosen subtype's own fields.
            if (item is ShopBuyListItem buyItem)
            {
                buyItem._stockNameTexts = new[] { Label(item.transform, "StockName", "") };
                buyItem._stockCountTexts = new[] { Label(item.transform, "Stock", "") };
                buyItem._soldOutPanel = Go(item.transform, "SoldOut");
                buyItem._soldOutText = Label(buyItem._soldOutPanel.transform, "Text", "Sold out");
                // The sold-out panel and its text start hidden.
                buyItem._soldOutPanel.SetActive(false);
            }
            else if (item is ShopSellListItem sellItem)
            {
                sellItem._iHaveNameTexts = new[] { Label(item.transform, "HaveName", "") };
                sellItem._iHaveTexts = new[] { Label(item.transform, "Have", "") };
            }
            page._listItem = item;
            // The pool that holds the item template is hidden, while the List parent stays
            // visible.
            page._listItemPoolParent.gameObject.SetActive(false);
            page._counter = ShopCounter(t, sell);
            return page;
        }

        static ShopCounter ShopCounter(Transform page, bool sell)
        {
            // As with the list item, sell picks the counter subtype, and the shared fields are set
            // through the ShopCounter base.
            ShopCounter counter = sell ? Add<ShopSellCounter>(page, "Counter") : Add<ShopBuyCounter>(page, "Counter");
            var t = counter.transform;
            counter._itemNameText = Label(t, "Name", "");
            counter._itemImage = Add<Image>(t, "Icon");
            counter._badgeImage = Add<Image>(t, "Badge");
            counter._itemDescriptionText = Label(t, "Description", "");
            counter._minusButton = Add<Button>(t, "Minus");
            counter._currentAmountText = Label(t, "Amount", "");
            counter._amountSlider = Add<Slider>(t, "AmountSlider");
            // wholeNumbers limits the slider to integer amounts.
            counter._amountSlider.wholeNumbers = true;
            counter._maxAmountText = Label(t, "Max", "");
            counter._plusButton = Add<Button>(t, "Plus");
            // One AdvButton, named Sell or Buy, is built before the type test. It then goes into
            // whichever subtype's button field applies, together with its label and a clip named
            // ShopSell or ShopBuy.
            var trade = Add<AdvButton>(t, sell ? "Sell" : "Buy");
            trade._interactable = true;
            var tradeText = Label(trade.transform, "Label", "");
            var clip = new AudioClip { name = sell ? "ShopSell" : "ShopBuy" };
            if (counter is ShopSellCounter sellCounter)
            {
                sellCounter._sellPriceNameText = Label(t, "PriceName", "");
                sellCounter._sellPriceText = Label(t, "Price", "");
                sellCounter._sellButton = trade;
                sellCounter._sellText = tradeText;
                sellCounter._sellAudioClip = clip;
            }
            else if (counter is ShopBuyCounter buyCounter)
            {
                buyCounter._buyPriceNameText = Label(t, "PriceName", "");
                buyCounter._buyPriceText = Label(t, "Price", "");
                buyCounter._buyButton = trade;
                buyCounter._buyText = tradeText;
                buyCounter._buyAudioClip = clip;
            }
            // The counter starts inactive inside its page.
            counter.gameObject.SetActive(false);
            return counter;
        }

        static SealGacha SealGacha(Transform parent, Transform canvas)
        {
            var gacha = Add<SealGacha>(parent, "SealGacha");
            var ui = Add<SealGachaUI>(canvas, "SealGacha");
            ui._canvasGroup = ui.gameObject.AddComponent<CanvasGroup>();
            ui._dimImageButton = Add<Button>(ui.transform, "Dim");
            // Setting Button.image makes the newly added Image the button's target graphic.
            ui._dimImageButton.image = ui._dimImageButton.gameObject.AddComponent<Image>();
            ui._gachaPanelRectTransform = Go(ui.transform, "Panel").GetComponent<RectTransform>();
            ui._breadRectTransform = Go(ui.transform, "Bread").GetComponent<RectTransform>();
            ui._breadUpPartImage = Add<Image>(ui._breadRectTransform, "BreadTop");
            ui._sealBack = Go(ui._gachaPanelRectTransform, "SealBack");
            ui._sealImage = Add<Image>(ui._gachaPanelRectTransform, "Seal");
            ui._sealSprites = new SerializedDictionary<ItemID, Sprite>();
            // Walks the numeric range from SealA to SealH inclusive and gives each value a sprite
            // named by its ToString; a value in that range with no member would get a numeric
            // name.
            for (var id = ItemID.SealA; id <= ItemID.SealH; id++) ui._sealSprites[id] = new Sprite { name = id.ToString() };
            ui._pickAudioClip = new AudioClip { name = "SealPick" };
            ui._openAudioClip = new AudioClip { name = "SealOpen" };
            ui._sealAudioClip = new AudioClip { name = "Seal" };
            ui.gameObject.SetActive(false);
            // The gacha controller keeps the window, which lives on the canvas rather than under
            // ShopManager.
            gacha._sealGachaUI = ui;
            return gacha;
        }

        #endregion

        #region Farm

        // Four plots in the lighthouse backyard; the map's own plots are used when it built them
        static FarmHandler FarmHandler(Transform objects, GameObject root)
        {
            var handler = Add<FarmHandler>(root.transform, "FarmHandler");
            handler._farms = new SerializedDictionary<FarmID, Farm>();
            // Plots the map already built are found anywhere under the root, inactive ones
            // included.
            var built = root.GetComponentsInChildren<Farm>(true);
            // The LightHouseBackyard parent is created even when every plot is found among the
            // built ones.
            var backyard = Go(objects, "LightHouseBackyard").transform;
            // Covers every FarmID value from Farm01 to Farm04 inclusive.
            for (var id = FarmID.Farm01; id <= FarmID.Farm04; id++)
            {
                // A built plot counts only if its object name equals the ID's name, for example
                // Farm02; Array.Find takes the first match.
                var farm = System.Array.Find(built, f => f.name == id.ToString());
                // A missing plot is built in the backyard with its renderers, both bubbles, a
                // hidden highlight and an outline.
                if (farm == null)
                {
                    farm = Add<Farm>(backyard, id.ToString());
                    farm._spriteRenderer = farm.gameObject.AddComponent<SpriteRenderer>();
                    farm._swapSpriteRenderer = Add<SpriteRenderer>(farm.transform, "Swap");
                    farm._canGrowBubble = Go(farm.transform, "CanGrow");
                    farm._canGetBubble = Go(farm.transform, "CanGet");
                    farm._highlight = Go(farm.transform, "Highlight");
                    farm._highlight.SetActive(false);
                    farm._spriteOutline = farm.gameObject.AddComponent<SpriteOutline>();
                }
                // Each ID maps to exactly one plot, whether found or newly built.
                handler._farms[id] = farm;
            }
            return handler;
        }

        #endregion
    }
}
