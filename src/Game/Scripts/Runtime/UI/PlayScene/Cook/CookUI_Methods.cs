/*
 * Runs the cooking screen. OpenUI slides the pot and list in, refreshes the list, selects its last
 * item and sets _isInitialized when the pot tween ends; CloseUI waits on that flag before sliding
 * everything out. SelectItem records the chosen item and updates the cook button and info panel.
 * Cook consumes that selection, shows ingredient images, waits and asks user data for a result. It
 * then plays either a failure sequence that raises held ingredient quantities or a success
 * sequence, each ending in a queued message or a closing pot.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class CookUI : ClosableUI, IInitializable, ILocalizable
    {
        /// <summary>
        /// AP cost shown on the cook button label.
        /// </summary>
        public const int NeedAP = 1;

        public void Init()
        {
            // Must run before OpenUI, because list items wire their clicks to the CookUI held by
            // the list panel.
            _listPanel.Init(this);
        }

        public async UniTask ApplyLocalizeData()
        {

        }

        public override async UniTask OpenUI()
        {
            await base.OpenUI();

            // Original positions are captured before offsetting so the tweens below return each
            // element to its layout position.
            var originalPotAnchoredPosition = _potRectTransform.anchoredPosition;
            var originalDimImageAlpha = _dimImage.color.a;
            var originalListPanelAnchoredPosition = _listPanel.RectTransform.anchoredPosition;

            // Starts the pot 1000 units left, the dim fully transparent and the list 2000 units
            // down.
            _potRectTransform.anchoredPosition += new Vector2(-1000f, 0f);
            Color dimColor;
            dimColor = _dimImage.color;
            dimColor.a = 0f;
            _dimImage.color = dimColor;
            _listPanel.RectTransform.anchoredPosition += new Vector2(0f, -2000f);

            _ = GameManager.LocalData.ShowAdBanner();
            SoundManager.PlaySfx(_setClip);
            // Everything else begins when the pot tween starts. The list follows 0.3 s later, and
            // the list is refreshed and its last item selected.
            _potRectTransform.DOAnchorPos(originalPotAnchoredPosition, 0.8f)
                .OnStart(() =>
                {
                    UIPreset.ShowDimImageDefault(_dimImage.gameObject);

                    _listPanel.RectTransform
                        .DOAnchorPos(originalListPanelAnchoredPosition, 0.8f)
                        .SetDelay(0.3f);
                    _listPanel.CanvasGroup.alpha = 1.0f;
                    _listPanel.Refresh();

                    // Last throws on an empty list, so Refresh must leave at least one active item
                    // here.
                    SelectItem(_listPanel.ActiveItems.Last());
                })
                .OnComplete(() => _isInitialized = true);
        }

        public override async UniTask CloseUI()
        {
            await base.CloseUI();

            var originalPotAnchoredPosition = _potRectTransform.anchoredPosition;
            var originalPotLocalEulerAngles = _potRectTransform.localEulerAngles;

            // Blocks until the opening tween has completed, so closing never starts mid-opening.
            // The pot position read above is taken before this wait.
            await UniTask.WaitUntil(() => _isInitialized);

            _ = GameManager.LocalData.HideAdBanner();
            SoundManager.PlaySfx(_setClip);
            // The pot leaves 1000 units to the right while turning 90 degrees about Y, both over
            // 0.8 s.
            _potRectTransform.DOAnchorPos(originalPotAnchoredPosition + new Vector2(1000f, 0f), 0.8f);
            _potRectTransform.DOLocalRotate(originalPotLocalEulerAngles + new Vector3(0f, 90f, 0f), 0.8f);

            // The dim fades in half the time of the other tweens and is then deactivated.
            _dimImage.DOFade(0f, 0.4f)
                .OnComplete(() => _dimImage.gameObject.SetActive(false));
            _listPanel.RectTransform.DOAnchorPos(
                    _listPanel.RectTransform.anchoredPosition + new Vector2(0f, -2000f),
                0.8f);

            _adSlotManager.ShowReverse(true);
        }

        public async UniTask Cook()
        {
            var originalPotAnchoredPosition = _potRectTransform.anchoredPosition;
            var originalPropAnchoredPosition = _propRectTransform.anchoredPosition;
            var originalListPanelAnchoredPosition = _listPanel.RectTransform.anchoredPosition;
            var originalPotLocalEulerAngles = _potRectTransform.localEulerAngles;

            // Read once here; it later picks the wait length before cooking and feeds the
            // character's animation cache.
            bool showImprovedAd = GraphicsSettingsManager.s_shouldShowImprovedAd;

            _ = GameManager.LocalData.HideAdBanner();

            SoundManager.PlaySfx(_setClip);

            // Requires a current selection; _selectItem is cleared further down.
            var cookData = GameManager.UserData.CookDataMap[_selectItem.CookItemID];
            var recipe = cookData.Recipe;
            // The boiling setup runs only while the fire is off. Only the success path with two or
            // more base items deactivates the fire again, so otherwise later calls skip this
            // block.
            if (_fireImage.gameObject.activeSelf == false)
            {
                var firstItemID = recipe.BaseRequiredItemList[0].ItemID;
                var baseFieldItemID = firstItemID.GetBaseFieldItemID();
                var burnability = DataManager.ItemData[baseFieldItemID].Burnability;
                // The loop volume scale is fieldBurnTime × factor × cookFactor; for example, a
                // factor of 2 gives 5 × 2 × 0.5 = 5.
                var burnabilityFactor = DataManager.CommonFormulaData.Formula11_BurnabilityFactor(burnability);

                float fieldBurnTime = 5.0f;
                float cookFactor = 0.5f;

                // Both cover tweens loop without end (-1) in yoyo mode: the cover bobs 20 units
                // above the pot position and tilts 10 degrees.
                _coverImage.rectTransform.DOAnchorPos(originalPotAnchoredPosition + new Vector2(0f, 20f), 0.6f)
                        .SetLoops(-1, LoopType.Yoyo);
                _coverImage.rectTransform.DOLocalRotate(new Vector3(0f, 0f, 10f), 1.5f)
                    .SetEase(Ease.InBounce)
                    .SetLoops(-1, LoopType.Yoyo);
                _fireImage.gameObject.SetActive(true);
                SoundManager.PlayLoopVolumeScaleSfx(_boilingClip,
                    fieldBurnTime * burnabilityFactor * cookFactor);
            }

            // Kept in a local because _selectItem is cleared next and the wait below still needs
            // the item.
            var selectItem = _selectItem;
            _selectItem.Unselect();
            _selectItem = null;

            UIPreset.HideDimImageDefault(_dimImage.gameObject);
            SoundManager.PlaySfx(_putIngredientClip);
            _listPanel.RectTransform.DOAnchorPos(
                    _listPanel.RectTransform.anchoredPosition + new Vector2(0f, -2000f),
                    0.8f);
            // The cook button is hidden here and shown again by SelectItem.
            _cookButton.Button.gameObject.SetActive(false);
            // The info panel slides 2000 units down and stops receiving raycasts as the tween
            // starts.
            _infoPanel.RectTransform
                .DOAnchorPos(
                    _infoPanel.RectTransform.anchoredPosition +
                        new Vector2(0f, -2000f), 0.8f)
                .OnStart(() => _infoPanel.CanvasGroup.blocksRaycasts = false);

            // One image per optional ingredient that is not also a base ingredient; Except also
            // drops duplicate IDs.
            foreach (var itemID in recipe.OptionalRequiredItemList
                .Select(item => item.ItemID)
                .Except(recipe.BaseRequiredItemList
                    .Select(item => item.ItemID)))
            {
                var image = IngredientPool.Get(_ingredientPrefab, _ingredientParent);
                image.rectTransform.anchoredPosition = Vector2.zero;
                ActiveIngredients.Add(image);

                // After each addition every shown image is laid out again: image i moves to spawn
                // point i and scales in from zero over 0.2 s. The spawn point array must therefore
                // hold at least as many entries as ActiveIngredients.
                for (int i = 0; i < ActiveIngredients.Count; ++i)
                {
                    var ingredient = ActiveIngredients[i];

                    var spawnPoint = _ingredientSpawnPoints[i];
                    ingredient.rectTransform.localScale = Vector3.zero;
                    ingredient.rectTransform.position = spawnPoint.position;
                    ingredient.enabled = true;

                    ingredient.rectTransform.DOScale(Vector3.one, 0.2f);
                }
            }

            // Polls once per frame and continues only when some base required entry of the item's
            // ID equals ItemID.NONE. With an empty list the condition stays false.
            await UniTask.WaitUntil(() =>
            {
                bool condition = false;

                for (int i = 0; i < selectItem.CookItemID.BaseRequiredItemList.Length; i++)
                {
                    condition |= selectItem.CookItemID.BaseRequiredItemList[i] == ItemID.NONE;
                }

                return condition;
            });

            // Waits 1.0 s when the improved-ad flag was set at the start, otherwise 0.8 s.
            await UniTask.WaitForSeconds(showImprovedAd ? 1.0f : 0.8f);

            // The cook result decides the branch; the success branch replaces the out ID.
            var cookResultType = GameManager.UserData.Cooking(
                this,
                MainManager.UserCharacter.Data.Luk,
                out var convertedFieldItemID);

            if (cookResultType == CookResultType.Fail)
            {
                // Char018 also fades the dimmer on failure.
                if (MainManager.UserCharacter.Data.ID == CharacterID.Char018)
                {
                    Dimmer.instance.Fade();
                }

                var originalInfoPanelAnchoredPosition = _infoPanel.RectTransform.anchoredPosition;

                _failPanel.SetActive(true);
                _failPanelCanvasGroup.alpha = 1f;
                _failText.transform.localScale = Vector3.zero;
                _failText.gameObject.SetActive(true);
                _failText.transform.DOScale(Vector3.one, 0.4f)
                    .SetDelay(0.4f);
                _smokeParticle.Play();
                SoundManager.StopLoopSfx();
                SoundManager.PlaySfx(_failAudioClip);

                // Base field item data IDs of the last successful cook, in order; ingredient
                // images are paired with them by position.
                var lastOkCookItems = GameManager.UserData.LastOkCookIDs
                    .Select(itemID => GameManager.StageData.FieldItemDataMap
                        .GetValueSafe(itemID.GetBaseFieldItemID()).ID)
                    .ToList();
                var ingredientsToRemove = new List<Image>();
                foreach (var activeIngredient in ActiveIngredients)
                {
                    // The image at position n is matched to entry n of that list, reduced and then
                    // converted to its base field item ID.
                    var reducedItemID = lastOkCookItems.GetValueSafe(
                        ActiveIngredients.IndexOf(activeIngredient))
                            .GetReducedFieldItemID()
                                .GetBaseFieldItemID();
                    var foundItemData = GameManager.UserData.FieldItemDataQuantityEntryList
                        .Select(x => x.Key)
                        .FirstOrDefault(itemData => itemData.ID == reducedItemID);
                    // Images whose item is not found in the user's field item entries stay shown.
                    // For the others, the entry's quantity is raised by one and the image is
                    // marked for removal.
                    if (foundItemData == null)
                        continue;
                    ingredientsToRemove.Add(activeIngredient);
                    ++foundItemData.Quantity;
                }
                // Removal happens after the loop because changing ActiveIngredients inside the
                // foreach over it would throw.
                foreach (var ingredient in ingredientsToRemove)
                {
                    ActiveIngredients.Remove(ingredient);
                    IngredientPool.Return(ingredient);
                }

                var originalCoverAnchoredPosition = _coverImage.rectTransform.anchoredPosition;
                var originalCoverLocalEulerAngles = _coverImage.rectTransform.localEulerAngles;
                // Cover opening and fire fading start together at time 0. They are followed by a
                // shake with count 10 and power 30, the cover returning to its position and
                // finally the fail message.
                _sequence = DOTween.Sequence()
                    .Append(MakeCoverOpenSequence(
                        originalCoverAnchoredPosition,
                        originalCoverLocalEulerAngles))
                    .Insert(0f, MakeFireDownSequence())
                    .Append(MakeShakeCoverSequence(10, 30f))
                    .Append(MakeCoverDownSequence(originalCoverAnchoredPosition))
                    .OnComplete(OnComplete);
                _sequence.Play();

                void OnComplete()
                {
                    var originalFailTextPosition = _failText.rectTransform.anchoredPosition;

                    ShowFailMessage(); return;

                    void ShowFailMessage()
                    {
                        // Message choice: Char018 has its own fail trigger, other characters use
                        // their DropWitchFailMap entry if they have one, and the rest share the
                        // generic CookFail trigger.
                        if (MainManager.UserCharacter.Data.ID == CharacterID.Char018)
                        {
                            var depot =
                                DataManager.TodData.ActiveMessageDataMap.GetValueSafe(
                                    TodTriggerID.CookFail_Char018.ToString());
                            var todData = depot;
                            EnqueueMessage(todData);
                        }
                        else if (DataManager.DropWitchFailMap.TryGetValue(MainManager.UserCharacter.Data.ID,
                            out var todTriggerID))
                        {
                            var depot =
                                DataManager.TodData.ActiveMessageDataMap.GetValueSafe(todTriggerID.ToString());
                            var todData = depot;
                            EnqueueMessage(todData);
                        }
                        else
                        {
                            var depot =
                                DataManager.TodData.ActiveMessageDataMap.GetValueSafe(
                                    TodTriggerID.CookFail.ToString());
                            var todData = depot;
                            EnqueueMessage(todData);
                        }
                    }

                    void EnqueueMessage(TODData todData)
                    {
                        MainManager.Message.Current.EnqueueFromData(todData);
                    }
                }
            }
            else
            {
                // The ID from Cooking is overwritten with the reduced form of the first base
                // ingredient, whose sprite becomes the map icon.
                convertedFieldItemID = recipe.BaseRequiredItemList[0].ItemID.GetReducedFieldItemID();

                var sprite1 = DataManager.ItemData[convertedFieldItemID].Sprite;
                var mapIconImage = GameManager.UserData.MapIconImage;
                mapIconImage.SetSprite(sprite1);

                // The prop animation runs only for recipes with two or more base ingredients.
                if (recipe.BaseRequiredItemList.Count >= 2)
                {
                    // Sprites come from the last successful cook IDs mapped to base field IDs; the
                    // FieldItemDataMap indexer needs every one of them present.
                    var itemIDs = GameManager.UserData.LastOkCookIDs
                        .Select(id => id.GetBaseFieldItemID())
                        .ToList();

                    var sprites = new List<Sprite>();
                    foreach (var itemID in itemIDs)
                    {
                        var fieldItemData = GameManager.StageData.FieldItemDataMap[itemID];
                        var sprite = DataManager.ItemData[fieldItemData.ID].Sprite;

                        sprites.Add(sprite);
                    }

                    var originalAnchoredPosition = _propRectTransform.anchoredPosition;
                    var originalLocalEulerAngles = _propRectTransform.localEulerAngles;
                    // At most four sprites are animated. Every sequence is built and played in
                    // this same frame, so they all run at once on the one prop transform, and
                    // _sequence keeps the last.
                    for (int i = 0; i < Mathf.Min(sprites.Count, 4); ++i)
                    {
                        var i2 = i;
                        var sprite = sprites[i2];

                        // Each sequence swings the prop 20 units up and right over 0.6 s while
                        // tilting to 45 degrees and back. OnSetSprite swaps the sprite midway, and
                        // the prop then returns to its original pose over 0.6 s.
                        _sequence = DOTween.Sequence()
                            .Append(_propRectTransform
                                .DOAnchorPos(originalAnchoredPosition + new Vector2(20f, 20f),
                                    0.6f)
                                .SetEase(Ease.InOutSine))
                            .Join(_propRectTransform
                                .DOLocalRotate(new Vector3(0f, 0f, 45f), 0.3f)
                                .SetEase(Ease.InOutCirc)
                                .SetLoops(2, LoopType.Yoyo))
                            .AppendCallback(OnSetSprite)
                            .Append(_propRectTransform
                                .DOAnchorPos(originalAnchoredPosition, 0.6f)
                                .SetEase(Ease.OutFlash))
                            .Join(_propRectTransform
                                .DOLocalRotate(originalLocalEulerAngles, 0.6f)
                                .SetEase(Ease.InBack));
                        _sequence.Play();

                        // At the swap point the fire is put out and the light flashes. It fades in
                        // over a third of a second while scaling to 2.2, then fades out over 0.4 s
                        // starting 1.2 s later.
                        void OnSetSprite()
                        {
                            SoundManager.PlayOneShotSfx(_igniteClip);
                            _propRectTransform.localScale = Vector3.one;
                            _potRectTransform.localScale = Vector3.one;
                            _fireImage.gameObject.SetActive(false);
                            _lightImage.enabled = true;
                            _lightImage.DOFade(1f, 1.0f * 1f / 3f);
                            _lightImage.DOFade(0f, 0.4f)
                                .SetDelay(1.2f * 1f);
                            _lightImage.rectTransform.DOScale(Vector3.one * 2.2f, 1.0f * 1f / 3f);
                            _lightImage.rectTransform.DOScale(Vector3.one * 2.2f, 0.4f)
                                .SetDelay(1.2f * 1f);

                            _propRectTransform.GetComponent<Image>().sprite = sprite;
                        }
                    }
                }

                // Stores the improved-ad flag and the recipe ID on the user character.
                InitializeAniConditionCache initializeAniConditionCache;
                initializeAniConditionCache.AniCondition = showImprovedAd;
                initializeAniConditionCache.RecipeIDOfCache = recipe.ID;
                MainManager.UserCharacter.AniCondition = initializeAniConditionCache;

                // After 3 s the boiling loop stops, but only while this UI is active. The first
                // ingredient then rises to 20 units above the pot while fading, delayed 0.85 s for
                // Char010, and the parent spins 180 degrees; ActiveIngredients must not be empty.
                // Pot show, cover open and fire fade are inserted at time 0, so they play during
                // the first interval. A shake, the pixie dust pause and 0.5 s more lead to
                // OnComplete.
                _sequence = DOTween.Sequence()
                    .AppendInterval(3f)
                    .AppendCallback(() =>
                    {
                        if (gameObject.activeSelf == true)
                            SoundManager.StopLoopSfx();
                    })
                    .Append(ActiveIngredients[0].rectTransform
                        .DOAnchorPos(originalPotAnchoredPosition + new Vector2(0f, 20f), 0.8f)
                        .SetDelay(MainManager.UserCharacter.Data.ID == CharacterID.Char010 ? 0.85f : 0f))
                    .Join(_ingredientParent.DOLocalRotate(new Vector3(0f, 0f, 180f), 0.8f)
                        .SetEase(Ease.Linear))
                    .Join(ActiveIngredients[0].DOFade(0f, 0.8f))
                    .Insert(0f, MakePotShowSequence(originalPotAnchoredPosition))
                    .Insert(0f, MakeCoverOpenSequence(
                        _coverImage.rectTransform.anchoredPosition,
                        _coverImage.rectTransform.localEulerAngles))
                    .Insert(0f, MakeFireDownSequence())
                    .Append(MakeShakeCoverSequence(6, 5f))
                    .Append(MakePixieDustSequence())
                    .AppendInterval(0.5f)
                    .AppendCallback(OnComplete);
                _sequence.Play();

                void OnComplete()
                {
                    // Characters with a DropWitchSuccessMap entry get their message queued and the
                    // pot stays in place; all others close the pot instead.
                    if (DataManager.DropWitchSuccessMap.TryGetValue(MainManager.UserCharacter.Data.ID,
                        out var todTriggerID))
                    {
                        var todData = DataManager.TodData.ActiveMessageDataMap
                            .GetValueSafe(todTriggerID.ToString());

                        ShowSuccessMessage(); return;

                        void ShowSuccessMessage()
                        {
                            MainManager.Message.Current.EnqueueFromData(todData);
                        }
                    }
                    else
                    {
                        ClosePot();

                        void ClosePot()
                        {
                            // The pot turns 90 degrees about Y over 0.8 s and the ad banner is
                            // shown again.
                            _potRectTransform.DOLocalRotate(originalPotLocalEulerAngles + new Vector3(0f, 90f, 0f), 0.8f);

                            _ = GameManager.LocalData.ShowAdBanner();
                            FadeIfHoldingCharacterItem();

                            void FadeIfHoldingCharacterItem()
                            {
                                // Char010, Char012, Char017 and Char018 each check one specific
                                // inventory item, and holding at least one of it fades the dimmer.
                                // Any other character never fades.
                                bool condition = false;

                                if (MainManager.UserCharacter.Data.ID == CharacterID.Char010)
                                    condition |= UserDataManager.InventoryManager.Items.GetValueSafe(ItemID.N0072_CHAR010) > 0;
                                if (MainManager.UserCharacter.Data.ID == CharacterID.Char012)
                                    condition |= UserDataManager.InventoryManager.Items.GetValueSafe(ItemID.N0063_CHAR012) > 0;
                                if (MainManager.UserCharacter.Data.ID == CharacterID.Char017)
                                    condition |= UserDataManager.InventoryManager.Items.GetValueSafe(ItemID.N0061) > 0;
                                if (MainManager.UserCharacter.Data.ID == CharacterID.Char018)
                                    condition |= UserDataManager.InventoryManager.Items.GetValueSafe(ItemID.N0059) > 0;
                                if (condition == true)
                                    Dimmer.instance.Fade();

                                SoundManager.PlaySfx(_setClip);
                            }
                        }
                    }
                }
            }
        }

        public void SelectItem(CookUIListItem item)
        {
            // Unselecting first keeps at most one item highlighted; the null-conditional covers
            // the first call, when nothing is selected.
            _selectItem?.Unselect();

            _selectItem = item;
            _selectItem.Select();

            // The label is the localized cook text followed by the AP cost, such as "(AP 1)".
            _cookButtonText.text =
                $"{Localization.GetUIText(UITextID.T000122_Cook)} (AP {NeedAP})";
            Color textColor = _cookButtonText.color;
            // Char012 keeps whatever alpha the label already had; every other character gets full
            // opacity.
            if (MainManager.UserCharacter.Data.ID != CharacterID.Char012)
                textColor.a = 1.0f;
            _cookButtonText.color = textColor;
            SoundManager.PlaySfx(_setClip);

            _cookButton.Button.gameObject.SetActive(true);
            // Loads the info panel for the new selection, which rebuilds its ingredient slots.
            _infoPanel.Init(item.CookItemID);
        }

        /// <summary>
        /// Works in two modes. With a selection, it asks whether any recipe passes all four strict
        /// checks; without one, it asks whether any recipe passes at least one of several looser
        /// checks.
        /// </summary>
        public bool Refresh()
        {
            var cookDataMap = UserDataManager.CookData.CookDataMap;

            if (_selectItem != null)
            {
                // Starts false, so an empty cook map returns false.
                var canCookThis = false;

                var gameData = GameManager.StageData;
                for (int i = 0; i < cookDataMap.Count; ++i)
                {
                    var cookDataMapEntry = cookDataMap.ElementAt(i);
                    var recipe = cookDataMapEntry.Value.Recipe;

                    // Each recipe starts from true, and every check can only clear it. The loop
                    // stops at the first recipe still true, so the result is true exactly when one
                    // recipe passes.
                    canCookThis = true;
                    // Check one: some base item type has a sprite-bearing field item on the stage.
                    canCookThis &= recipe.BaseRequiredItemList
                        .Select(item => item.ItemID)
                        .Apply(gameData.GetFieldItemDataIDsByType)
                        .Intersect(gameData.FieldItemDataMap
                            .FindValues(itemData => itemData.Sprite != null)
                            .Select(itemData => itemData.ID))
                        .Any();
                    // Check two: reduced optional IDs, passed through SubtractOrEmpty against the
                    // fact-model items, must also match such a field item.
                    canCookThis &= recipe.OptionalRequiredItemList
                        .Select(item => item.ItemID.GetReducedFieldItemID())
                        .SubtractOrEmpty(DataManager.FactModelToItemMap.Values.SelectMany(item => item))
                        .Apply(gameData.GetFieldItemDataIDsByType)
                        .Intersect(gameData.FieldItemDataMap
                            .FindValues(itemData => itemData.Sprite != null)
                            .Select(itemData => itemData.ID))
                        .Any();
                    // Check three: for non-Cook recipes with two or more optional items, no
                    // permitted reduced item may be at 100; for other recipes all must be. Char012
                    // always passes.
                    canCookThis &= recipe.OptionalRequiredItemList
                        .Select(item => item.ItemID)
                        .Where(itemID => itemID.IsReducedFieldItemID())
                        .Where(itemID => MainManager.UserCharacter.Data.ID == CharacterID.Char018
                            ? true
                            : GameManager.CanCookDataMap[MainManager.UserCharacter.Data.ID].GetValueSafe(itemID.GetICookItemKind()))
                        .Apply(GameManager.StageData.GetProgressValuesByItemIDs)
                        .Select(value => value == 100f)
                        .Apply(result => recipe.Type != CookItemKind.Cook && recipe.OptionalRequiredItemList.Count >= 2 ? !result.Any(b => b) : result.All(b => b))
                        .Apply(result => MainManager.UserCharacter.Data.ID == CharacterID.Char012
                            ? true
                            : result);
                    // Check four: the ignore flag passes it; otherwise every non-reduced optional
                    // item must be at 100, which holds vacuously when there are none.
                    canCookThis &= recipe.ignoreSecretHandbookCondition
                        ? true
                        : recipe.OptionalRequiredItemList
                            .Select(item => item.ItemID)
                            .Where(itemID => itemID.IsReducedFieldItemID() == false)
                            .Apply(GameManager.StageData.GetProgressValuesByItemIDs)
                            .Select(value => value == 100f)
                            .All(b => b);

                    if (canCookThis == true)
                        break;
                }

                return canCookThis;
            }

            // Without a selection, the first recipe passing any check returns true. An empty cook
            // map returns false even for Char012.
            for (int i = 0; i < cookDataMap.Count; ++i)
            {
                var cookDataMapEntry = cookDataMap.ElementAt(i);
                var recipe = cookDataMapEntry.Value.Recipe;

                var gameData = GameManager.StageData;

                bool condition = false;

                condition |= recipe.BaseRequiredItemList
                    .Select(item => item.ItemID)
                    .Apply(gameData.GetFieldItemDataIDsByType)
                    .Intersect(gameData.FieldItemDataMap
                        .FindValues(itemData => itemData.Sprite != null)
                        .Select(itemData => itemData.ID))
                    .Any();

                condition |= recipe.OptionalRequiredItemList
                    .Select(item => item.ItemID.GetReducedFieldItemID())
                    .SubtractOrEmpty(DataManager.FactModelToItemMap.Values.SelectMany(item => item))
                    .Apply(gameData.GetFieldItemDataIDsByType)
                    .Intersect(gameData.FieldItemDataMap
                        .FindValues(itemData => itemData.Sprite != null)
                        .Select(itemData => itemData.ID))
                    .Any();

                // Non-Cook recipes with two or more optional items pass when not all permitted
                // non-reduced items have progress above 0; other recipes pass when any does.
                condition |= recipe.OptionalRequiredItemList
                    .Select(item => item.ItemID)
                    .Where(itemID => itemID.IsReducedFieldItemID() == false)
                    .Where(itemID => MainManager.UserCharacter.Data.ID == CharacterID.Char018
                        ? true
                        : GameManager.CanCookDataMap[MainManager.UserCharacter.Data.ID].GetValueSafe(itemID.GetICookItemKind()))
                    .Apply(GameManager.StageData.GetProgressValuesByItemIDs)
                    .Select(value => value > 0f)
                    .Apply(result => recipe.Type != CookItemKind.Cook && recipe.OptionalRequiredItemList.Count >= 2 ? !result.All(b => b) : result.Any(b => b));

                condition |= recipe.OptionalRequiredItemList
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

                // Unlike the selected-item mode, progress above 0 on any non-reduced optional item
                // is enough here.
                condition |= recipe.ignoreSecretHandbookCondition
                    ? false
                    : recipe.OptionalRequiredItemList
                        .Select(item => item.ItemID)
                        .Where(itemID => itemID.IsReducedFieldItemID() == false)
                        .Apply(GameManager.StageData.GetProgressValuesByItemIDs)
                        .Select(value => value > 0f)
                        .Any();

                condition |= cookDataMapEntry.Value.RequiredCount == 0;

                condition |= cookDataMapEntry.Value.State == CookState.Relish;

                // Char012 makes the first recipe return true regardless of its checks.
                var condition1 = MainManager.UserCharacter.Data.ID == CharacterID.Char012;
                if (condition || condition1 == true)
                    return true;
            }

            return false;
        }
    }
}
