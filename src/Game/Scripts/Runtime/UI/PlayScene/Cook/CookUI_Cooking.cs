/*
 * Runs the cooking screen: opening rebuilds the list of dishes whose recipe is held and selects
 * the first; Cook checks ingredients, spends AP, makes the dish, counts it in the saved cook data
 * and plays the pot animation, then reselects the dish to refresh its panel. _isCooking blocks a
 * second Cook and holds CloseUI until the animation ends. CookUIListPanel owns the pooled list
 * entries and calls back into SelectItem when one is clicked.
 */
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.Item;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // This game's cooking (CookUI_Methods.cs is another game's and is left out of the build):
    // the dishes whose recipe the player holds; cooking one costs 1 AP and its ingredients, then the pot plays.
    public partial class CookUI : ClosableUI, IInitializable, ILocalizable
    {
        public const int NeedAP = 1;

        /// <summary>
        /// Set for the whole of Cook's animation; Cook and CloseUI both check it.
        /// </summary>
        public bool _isCooking;

        public void Init()
        {
            _listPanel.Init(this);
            IngredientPool.Init(_ingredientPrefab, _ingredientParent, _ingredientPoolParent);
            _cookButton.OnClick.AddListener(() => Cook().Forget());
            foreach (var dish in ItemCookExtensions.CookedItems)
            {
                var ingredients = ItemManager.Instance.NeedToCookIngredients(dish);
                // Each ingredient slot gets its own map key: the slot index moved up 16 bits,
                // added to the dish, so slot 2 of a dish adds 131072 to it.
                for (var i = 0; i < ingredients.Count; i++) DataManager.CookingIngredientDataMap[dish + ((ulong)i << 16)] = ingredients[i];
            }
        }

        public UniTask ApplyLocalizeData()
        {
            _cookButtonText.text = $"{Localization.GetText("COOK_BUTTON")} (AP {NeedAP})";
            return UniTask.CompletedTask;
        }

        public override async UniTask OpenUI()
        {
            gameObject.SetActive(true);
            _failPanel.SetActive(false);
            _fireImage.gameObject.SetActive(false);
            _canvasGroup.alpha = 1f;
            Refresh();
            // With no dish listed the selection is cleared and the cook button and info panel are
            // hidden, so Cook returns false at once.
            if (_listPanel.ActiveItems.Count > 0) SelectItem(_listPanel.ActiveItems[0]);
            else
            {
                _selectItem = null;
                _cookButton.gameObject.SetActive(false);
                _infoPanel.gameObject.SetActive(false);
            }
            SoundManager.PlaySfx(_setClip);
            // The dim layer fades from clear to 0.6 alpha over 0.3 seconds, and OpenUI finishes
            // when the fade does.
            await _dimImage.DOFade(0.6f, 0.3f).From(0f).AsyncWaitForCompletion();
        }

        public override async UniTask CloseUI()
        {
            // Waiting for _isCooking to drop keeps the pot animation and the return of pooled
            // ingredients from being cut off when the object is deactivated.
            await UniTask.WaitUntil(() => !_isCooking);
            SoundManager.PlaySfx(_setClip);
            await _dimImage.DOFade(0f, 0.3f).AsyncWaitForCompletion();
            gameObject.SetActive(false);
        }

        public override void OnCloseRequest() => CloseUI().Forget();

        // Cooks one of the selected dish; false if it cannot be cooked (ingredients or AP missing)
        public async UniTask<bool> Cook()
        {
            if (_selectItem == null || _isCooking) return false;
            var dish = _selectItem.CookItemID;
            // Ingredients are checked before AP is spent, so a missing ingredient costs no AP.
            if (!ItemManager.Instance.CanCook(dish, 1))
            {
                CommonUIManager.Instance.ShowNotice(Localization.GetText("COOK_NOT_ENOUGH_INGREDIENTS"));
                return false;
            }
            if (!CostManager.Instance.UseCost(CostID.AP, NeedAP))
            {
                CommonUIManager.Instance.ShowNotice(Localization.GetText("COOK_NOT_ENOUGH_AP"));
                return false;
            }

            _isCooking = true;
            _failPanel.SetActive(false);
            // The cook count rises whether or not the dish comes out; success only chooses the
            // ending effect.
            var success = ItemManager.Instance.MakeCookItem(dish, 1);
            var cookData = DataRepositoryManager.Instance.GetCookData();
            cookData.CookAmount++;
            DataRepositoryManager.Instance.UpdateCookData(cookData);

            // the ingredients drop into the pot, the fire burns, the cover shakes
            foreach (var (ingredient, i) in ItemManager.Instance.NeedToCookIngredients(dish).Select((d, i) => (d, i)))
            {
                var image = IngredientPool.Get(_ingredientPrefab, _ingredientParent);
                image.sprite = ItemManager.Instance.Icon(ingredient.ItemID);
                // Spawn points are reused in turn by index: five ingredients over three points
                // land on points 0, 1, 2, 0, 1; with no points they all start at the origin.
                image.rectTransform.position = _ingredientSpawnPoints.Length > 0 ? _ingredientSpawnPoints[i % _ingredientSpawnPoints.Length].position : Vector3.zero;
                ActiveIngredients.Add(image);
            }
            SoundManager.PlaySfx(_putIngredientClip);
            _fireImage.gameObject.SetActive(true);
            var cover = _coverImage.rectTransform;
            // The cover shakes first; then it opens while the fire dies down alongside it.
            _cookSequence = DOTween.Sequence()
                .Append(MakeShakeCoverSequence(6, 5f))
                .Append(MakeCoverOpenSequence(cover.anchoredPosition, cover.localEulerAngles))
                .Join(MakeFireDownSequence());
            await _cookSequence.AsyncWaitForCompletion();

            foreach (var image in ActiveIngredients) IngredientPool.Return(image);
            ActiveIngredients.Clear();
            _fireImage.gameObject.SetActive(false);
            if (success) SoundManager.PlaySfx(_igniteClip);
            else
            {
                _failPanel.SetActive(true);
                _failPanelCanvasGroup.alpha = 1f;
                _smokeParticle.Play();
                SoundManager.PlaySfx(_failAudioClip);
            }
            _isCooking = false;
            // Selecting the same dish again refreshes the button's interactable state and the held
            // count now that ingredients were used.
            SelectItem(_selectItem);
            return success;
        }

        public void SelectItem(CookUIListItem item)
        {
            // Reselecting the current item keeps it selected rather than toggling it off.
            if (_selectItem != null && _selectItem != item) _selectItem.Unselect();
            _selectItem = item;
            item.Select();
            SoundManager.PlaySfx(_setClip);

            var items = ItemManager.Instance;
            var dish = item.CookItemID;
            _cookButton.gameObject.SetActive(true);
            // Only ingredients decide whether the button can be pressed; AP is checked when Cook
            // runs.
            _cookButton.Interactable = items.CanCook(dish, 1);
            _infoPanel.gameObject.SetActive(true);
            _infoPanel.Init(dish);
            _infoPanel._cookNameText.text = items.Name(dish);
            _infoPanel._cookDescriptionText.text = items.Description(dish);
            _infoPanel._cookIHaveText.text = items._concreteItems[dish].HaveCount.ToString();
        }

        public bool Refresh() => _listPanel.Refresh();
    }

    // The dishes to choose from: those whose recipe the player holds
    public class CookUIListPanel : MonoBehaviour, IInitializable<CookUI>
    {
        [SerializeField] public RectTransform RectTransform;
        [SerializeField] public CanvasGroup CanvasGroup;

        [Space]
        [SerializeField] public CookUIListItem _itemPrefab;
        [SerializeField] public RectTransform _itemParent;
        [SerializeField] public Transform _itemPoolParent;

        public readonly ObjectPool<CookUIListItem> ItemPool = new();
        public readonly System.Collections.Generic.List<CookUIListItem> ActiveItems = new();

        public CookUI _cookUI;

        public void Init(CookUI cookUI)
        {
            _cookUI = cookUI;
            ItemPool.Init(_itemPrefab, _itemParent, _itemPoolParent);
        }

        /// <summary>
        /// A dish is listed when any held item with a count above zero is a recipe whose CookID is
        /// that dish.
        /// </summary>
        public static bool HasRecipe(ItemID dish) =>
            ItemManager.Instance._concreteItems.Values.Any(item => item is IRecipeItem recipe && recipe.CookID == dish && item.HaveCount > 0);

        // true if the list changed
        public bool Refresh()
        {
            var dishes = ItemCookExtensions.CookedItems.Where(HasRecipe).ToList();
            // The comparison runs before the old entries are returned, because ActiveItems is
            // emptied right after; the list is rebuilt in CookedItems order even when nothing
            // changed.
            var changed = !dishes.SequenceEqual(ActiveItems.Select(item => item.CookItemID));
            foreach (var item in ActiveItems) ItemPool.Return(item);
            ActiveItems.Clear();
            foreach (var dish in dishes)
            {
                var listItem = ItemPool.Get(_itemPrefab, _itemParent);
                listItem.name = dish.ToString();
                listItem.Init(dish);
                listItem.Unselect();
                listItem.Interactable = true;
                // Pooled entries keep their listeners, so the old ones are cleared before the
                // click is wired to this entry's SelectItem.
                listItem.OnClick.RemoveAllListeners();
                listItem.OnClick.AddListener(() => _cookUI.SelectItem(listItem));
                ActiveItems.Add(listItem);
            }
            return changed;
        }
    }

    public static class CookItemExtensions
    {
        /// <summary>
        /// The extension block gives ItemID a BaseRequiredItems property: the item IDs of the
        /// ingredients the dish needs.
        /// </summary>
        extension(ItemID dish)
        {
            public ItemID[] BaseRequiredItems => ItemManager.Instance.NeedToCookIngredients(dish).Select(data => data.ItemID).ToArray();
        }

        // Rarity badge of a dish (1..5): one step per ingredient it needs
        public static int GetItemScore(this ItemID itemID) => itemID.IsCook() ? Mathf.Clamp(ItemManager.Instance.NeedToCookIngredients(itemID).Count, 1, 5) : 1;
    }

    // Time-of-day messages (the cook messages of DataManager.TodData are keyed by these)
    public enum TodTriggerID { CookFail, CookFail_Char018 }

    /// <summary>
    /// Pairs a time-of-day trigger with its message text.
    /// </summary>
    public class TODData
    {
        public TodTriggerID ID;
        public string Text;
    }
}
