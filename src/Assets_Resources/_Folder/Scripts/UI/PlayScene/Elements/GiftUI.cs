/*
 * Shows a gift-selection panel for one character. Init returns any previous slot lines to the pool
 * and fills a single pooled line with every gift item whose count is above zero. OpenUI and
 * CloseUI animate the dim and the panel through one shared sequence, and opening ends by selecting
 * the first slot. Select moves the highlight between slots, and DetermineGiftItem records the
 * chosen item and updates the info panel. Refresh redraws the lines and falls back to the first
 * slot when nothing is selected.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System.Linq;

namespace Obmelia.PlayScene
{
    public partial class GiftUI : ClosableUI, IInitializable, IInitializable<CharacterID>, ILocalizable
    {
        [SerializeField] public CanvasGroup _canvasGroup;
        [SerializeField] public Image _dimImage;
        [SerializeField] public Button _closeButton;
        [Space]
        [SerializeField] public GiftSlotLine _slotLinePrefab;
        [SerializeField] public RectTransform _lineParent;
        [SerializeField] public Transform _linePoolParent;
        [Space]
        [SerializeField] public GameObject _emptyInfo;
        [SerializeField] public Text _emptyInfoText;
        [SerializeField] public GiftInfo _giftInfo;

        public readonly ObjectPool<GiftSlotLine> SlotLinePool;
        /// <summary>
        /// Lines currently shown. Focus and Refresh index into this list, so Init must have run
        /// first.
        /// </summary>
        public readonly List<GiftSlotLine> ActiveSlotLines = new();

        /// <summary>
        /// Shared by open and close. Each kills the running sequence before building its own, so
        /// closing mid-open stops the open tween.
        /// </summary>
        public Sequence _sequence;

        /// <summary>
        /// Null until the first selection. Select uses it to clear the previous highlight.
        /// </summary>
        public GiftSlot _selectSlot;
        public CharacterID _giftCharacter;
        public ItemID SelectGiftItem { get; set; }


        public void Init()
        {
            // Rebuilds for the last character, for example after item counts change.
            Init(_giftCharacter);
        }
        public void Init(CharacterID characterID)
        {
            _giftCharacter = characterID;

            var giftItemDataDictionary = GetGiftItems();

            // Only items with a count above zero get slots. For example, counts {A:2, B:0, C:1}
            // give slots for A and C.
            var items = giftItemDataDictionary.Where(keyValuePair => keyValuePair.Value.Count > 0)
                                              .Select(keyValuePair => keyValuePair.Key);
            // Lines go back to the pool before Get, so the same line object can be reused.
            SlotLinePool.ReturnAll(ActiveSlotLines);


            var slotLine = SlotLinePool.Get();
            slotLine.Init(this, items.ToList());

            ActiveSlotLines.Add(slotLine);
        }

        public async UniTask ApplyLocalizeData()
        {
            // The key is the character ID plus "_Empty". Any literal "\p" in the localized text
            // becomes a line break.
            _emptyInfoText.text = LocalizeManager.LocalizeText($"{_giftCharacter.ToString()}_Empty").Replace("\\p", "\n");
        }
        public override async UniTask OpenUI()
        {
            base.OpenUI().Forget();

            // 열기 애니메이션
            var duration = 0.333f;

            // Input stays blocked until the sequence's OnComplete runs.
            _canvasGroup.interactable = false;

            // Start state: the dim is transparent and the panel is invisible, at 75% scale and
            // tilted -20° on z.
            _dimImage.color = new Color(_dimImage.color.r, _dimImage.color.g, _dimImage.color.b, 0);
            _canvasGroup.alpha = 0f;
            Transform transform1;
            (transform1 = _canvasGroup.transform).localScale = Vector3.one * 0.75f;
            transform1.localEulerAngles = Vector3.forward * -20f;

            _sequence?.Kill();
            _sequence = DOTween.Sequence();

            // The dim fades to half first. The panel fade, rotation and scale then run together,
            // because Join attaches to the previous Append, for about 0.666 s in all.
            _sequence.Append(_dimImage.DOFade(0.5f, duration).SetEase(Ease.OutQuad))
                     .Append(_canvasGroup.DOFade(1f, duration).SetEase(Ease.OutQuad))

                     .Join(_canvasGroup.transform.DOLocalRotate(Vector3.zero, duration).SetEase(Ease.OutBack))
                     .Join(_canvasGroup.transform.DOScale(Vector3.one, duration).SetEase(Ease.OutBack))
                     .OnComplete(() => _canvasGroup.interactable = true);

            await _sequence.AsyncWaitForCompletion();

            Focus(0);
        }
        public override async UniTask CloseUI()
        {
            base.CloseUI().Forget();

            // 닫기 애니메이션
            var duration = 0.333f;

            _canvasGroup.interactable = false;

            _sequence?.Kill();
            _sequence = DOTween.Sequence();

            // Reverses the opening. The panel is left non-interactable, and OpenUI sets it
            // interactable again.
            _sequence.Append(_dimImage.DOFade(0f, duration).SetEase(Ease.OutQuad))
                     .Append(_canvasGroup.DOFade(0f, duration).SetEase(Ease.OutQuad))

                     .Join(_canvasGroup.transform.DOLocalRotate(-Vector3.forward * 20f, duration).SetEase(Ease.OutBack))
                     .Join(_canvasGroup.transform.DOScale(Vector3.one * 0.75f, duration).SetEase(Ease.OutBack));

            await _sequence.AsyncWaitForCompletion();

            // The object is deactivated only after the whole sequence has finished.
            gameObject.SetActive(false);
        }
        public bool Refresh()
        {
            var activeLineCount = ActiveSlotLines.Count;

            for (int i = 0; i < activeLineCount; i++)
            {
                var slotLine = ActiveSlotLines[i];

                slotLine.Refresh();
            }

            if (_selectSlot is null)
            {
                // With nothing selected, the first slot of the first line is chosen. Item IDs
                // whose count is zero or less are then logged.
                Select(ActiveSlotLines[0].Slots[0]);


                var getItems = GetGiftItems();
                var unExistsItems = getItems.Where(keyValuePair => keyValuePair.Value.Count <= 0);
                var unExistsItemIDs = unExistsItems.Select(keyValuePair => keyValuePair.Key);

                Debug.LogWarning($"{nameof(_selectSlot)}이 null이어서 첫번째 슬롯을 선택하도록 합니다. 아이템 수 {getItems.Count}, 잘못된 아이템 수 {unExistsItems.Count()}");
                Debug.LogWarning($"잘못된 아이템 리스트 ({string.Join(", ", unExistsItemIDs)})");
            }

            return true;
        }
        public bool Focus(int lineIndex)
        {
            // lineIndex must lie within ActiveSlotLines.
            var slotLine = ActiveSlotLines[lineIndex];

            Select(slotLine.Slots[0]);

            return true;
        }
        public void Select(GiftSlot slot)
        {
            if (_selectSlot is not null)
            {
                // Clears the previous slot on its own line, which may differ from the new slot's
                // line.
                _selectSlot.Line.ClearSelect(_selectSlot);
            }

            slot.Line.SelectSlot(slot);

            DetermineGiftItem(slot.GiftItemID);
        }

        public void DetermineGiftItem(ItemID itemID)
        {
            // The slot is found again by item ID across all lines, so the first slot holding that
            // ID wins.
            _selectSlot = ActiveSlotLines.SelectMany(x => x.Slots)
                                         .Where(x => x.GiftItemID == itemID)
                                         .FirstOrDefault();
            SelectGiftItem = itemID;

            // The info panel's text and focused line follow the chosen item.
            _giftInfo.RefreshText(itemID);
            _giftInfo.FocusLine(_selectSlot.Line);
        }
    }
}
