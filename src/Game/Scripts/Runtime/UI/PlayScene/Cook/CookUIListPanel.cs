/*
 * Keeps the cook list in step with user cook data. Refresh first returns to ItemPool each shown
 * item whose cook state is no longer Cookable. It then walks every cook data entry, filters it
 * through character, requirement and stage checks, and adds a pooled list item for each entry that
 * passes. Each added item's button calls back into the CookUI given to Init, so Init must run
 * before Refresh.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#nullable disable

namespace Obmelia.PlayScene
{
    public class CookUIListPanel : MonoBehaviour, IInitializable<CookUI>
    {
        [SerializeField] public RectTransform RectTransform;
        [SerializeField] public CanvasGroup CanvasGroup;

        [Space]
        [SerializeField] public CookUIListItem _itemPrefab;
        [SerializeField] public RectTransform _itemParent;
        [SerializeField] public Transform _itemPoolParent;

        public readonly ObjectPool<CookUIListItem> ItemPool = new();
        public readonly List<CookUIListItem> ActiveItems = new();

        public CookUI _cookUI;

        public void Init(CookUI cookUI)
        {
            _cookUI = cookUI;
        }

        public bool Refresh()
        {
            bool refreshed = false;
            var cookDataMap = UserDataManager.CookData.CookDataMap;
            // Walks backwards so that RemoveAt does not shift entries not yet visited.
            for (var i = ActiveItems.Count - 1; i >= 0; --i)
            {
                var activeItem = ActiveItems[i];
                if (cookDataMap[activeItem.CookItemID].State != CookState.Cookable)
                {
                    refreshed = true;
                    ActiveItems.RemoveAt(i);
                    ItemPool.Return(activeItem);
                }
            }
            foreach (var cookDataEntry in cookDataMap)
            {
                var cookableItem = cookDataEntry.Key;

                // Per-character permission for this entry, looked up by casting the item key to
                // CookID.
                var cookFKBool = GameManager.CanCookDataMap[MainManager.UserCharacter.Data.ID].GetValueSafe((CookID)cookableItem);

                var cookData = cookDataEntry.Value;
                // Entries already in the Cookable state are skipped in this pass.
                if (cookData.State == CookState.Cookable)
                    continue;

                // result is true when both requirement-skipping flags on the recipe are false, or
                // when the cook options ignore conditions for this character.
                bool result = cookData.Recipe.NoRequirement == false;
                result &= cookData.Recipe.ignoreRequirement == false;
                result |= DataManager.CookOptionModel.IgnoreCondition[(int)MainManager.UserCharacter.Data.ID] == true;

                // condition holds when nothing more is required and result is true, and always for
                // Char018.
                var condition = cookData.RequiredCount == 0;
                condition &= result == true;
                condition |= MainManager.UserCharacter.Data.ID == CharacterID.Char018;
                // Parses as ((condition == true) == cookFKBool) == false, so the entry is skipped
                // whenever condition and cookFKBool differ. For example, condition true with
                // cookFKBool false skips it.
                if (condition == true == cookFKBool == false)
                    continue;

                bool condition2 = false;

                // First check: some base required item has a field item of its type on the stage
                // among the field items that have a sprite.
                condition2 |= cookData.Recipe.BaseRequiredItemList.Any(
                    item => GameManager.StageData.GetFieldItemDataIDsByType(item.ItemID)
                        .Intersect(GameManager.StageData.FieldItemDataMap
                            .FindValues(itemData => itemData.Sprite != null)
                            .Select(itemData => itemData.ID))
                        .Any());

                // Second check: reduced optional items that appear among the fact-model items are
                // passed through SubtractOrEmpty against that same set, then matched to
                // sprite-bearing stage field items.
                condition2 |= cookData.Recipe.OptionalRequiredItemList
                    .Select(item => item.ItemID)
                    .Where(itemID => itemID.IsReducedFieldItemID())
                    .Where(itemID => DataManager.FactModelToItemMap.Values.SelectMany(item => item).Contains(itemID))
                    .SubtractOrEmpty(DataManager.FactModelToItemMap.Values.SelectMany(item => item))
                    .Apply(GameManager.StageData.GetFieldItemDataIDsByType)
                    .Intersect(GameManager.StageData.FieldItemDataMap
                        .FindValues(itemData => itemData.Sprite != null)
                        .Select(itemData => itemData.ID))
                    .Any();

                // Third check: non-reduced optional items the character may cook (all of them for
                // Char018) are tested for progress above 0. Non-Cook recipes with two or more
                // optional items pass when not every progress is positive; other recipes pass when
                // any is.
                condition2 |= cookData.Recipe.OptionalRequiredItemList
                    .Select(item => item.ItemID)
                    .Where(itemID => itemID.IsReducedFieldItemID() == false)
                    .Where(itemID => MainManager.UserCharacter.Data.ID == CharacterID.Char018
                        ? true
                        : GameManager.CanCookDataMap[MainManager.UserCharacter.Data.ID].GetValueSafe(itemID.GetICookItemKind()))
                    .Apply(GameManager.StageData.GetProgressValuesByItemIDs)
                    .Select(value => value > 0f)
                    .Apply(result => cookData.Recipe.Type != CookItemKind.Cook && cookData.Recipe.OptionalRequiredItemList.Count >= 2
                        ? !result.All(b => b)
                        : result.Any(b => b));

                // Fourth check: reduced optional items must be at progress 100; Char012 passes it
                // regardless.
                condition2 |= cookData.Recipe.OptionalRequiredItemList
                    .Select(item => item.ItemID)
                    .Where(itemID => itemID.IsReducedFieldItemID())
                    .Where(itemID => MainManager.UserCharacter.Data.ID == CharacterID.Char018
                        ? true
                        : GameManager.CanCookDataMap[MainManager.UserCharacter.Data.ID].GetValueSafe(itemID.GetICookItemKind()))
                    .Apply(GameManager.StageData.GetProgressValuesByItemIDs)
                    .Select(value => value == 100f)
                    .Apply(result => MainManager.UserCharacter.Data.ID == CharacterID.Char012
                        ? true
                        : result.Any(b => b));

                // Fifth check: unless the recipe ignores the handbook condition, all non-reduced
                // optional items must be at 100. All is true on an empty sequence, so a recipe
                // with no such items passes.
                condition2 |= cookData.Recipe.ignoreSecretHandbookCondition
                    ? false
                    : cookData.Recipe.OptionalRequiredItemList
                        .Select(item => item.ItemID)
                        .Where(itemID => itemID.IsReducedFieldItemID() == false)
                        .Apply(GameManager.StageData.GetProgressValuesByItemIDs)
                        .Select(value => value == 100f)
                        .All(b => b);

                bool condition3 = MainManager.UserCharacter.Data.ID == CharacterID.Char018;
                // Char018 passes every entry that reached this point.
                condition2 |= condition3 == true;

                if (condition2 == false)
                    continue;

                refreshed = true;
                {
                    var listItem = ItemPool.Get(_itemPrefab, _itemParent);
                    listItem.Init(cookableItem);
                    // The lambda captures this iteration's listItem, so a click selects the item
                    // it was added for.
                    listItem.Button.onClick.AddListener(() => _cookUI.SelectItem(listItem));
                    ActiveItems.Add(listItem);
                }
            }
            // True when any item was removed or added.
            return refreshed;
        }
    }
}
