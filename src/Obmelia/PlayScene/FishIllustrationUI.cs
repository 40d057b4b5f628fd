/*
 * Runs the fish collection screen: rows of eight caught fish, a progress counter and a detail
 * popup. Refresh rebuilds the rows from play data, reusing rows pulled from a pool. Slots call
 * ShowPopup, which tracks the single selected slot and opens the popup; HidePopup reverses this.
 * Catches reported after start are queued in _newGetFishes, and each one restarts NewFishSequence.
 * That sequence refreshes the grid, fades each new slot in with a sound, then clears the queue.
 * Focus-mode and heroine events choose between that animation and a silent Refresh.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using Obmelia.PlayScene.Content.Fishing;
using Obmelia.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class FishIllustration : ClosableUI, IInitializable, ISubscriber, ILocalizable
    {
        [SerializeField] public CanvasGroup _canvasGroup;
        [SerializeField] public Image _dimImage;
        [SerializeField] public Button _closeButton;

        [Space]
        [SerializeField] public Text _titleText;
        [SerializeField] public Text _progressText;

        [Space]
        [SerializeField] public FishIllustrationSlotLine _slotLinePrefab;
        [SerializeField] public RectTransform _lineParent;
        [SerializeField] public Transform _linePoolParent;

        [Space]
        [SerializeField] public FishIllustrationPopup _fishIllustrationPopup;

        /// <summary>
        /// Returned rows are hidden and moved after their siblings, so they fall behind active rows
        /// in the layout.
        /// </summary>
        public readonly ObjectPool<FishIllustrationSlotLine> SlotLinePool = new(nameof(_slotLinePrefab), objectWillReturn: v =>
        {
            v.gameObject.SetActive(false);
            v.transform.SetAsLastSibling();
        });
        /// <summary>
        /// Rows in use, indexed by row number; Refresh only appends to this list, hiding surplus
        /// rows instead of removing them.
        /// </summary>
        public readonly List<FishIllustrationSlotLine> ActiveSlotLines = new();

        /// <summary>
        /// Fish caught since the last rebuild; Init must create this before any FishGetEvent
        /// arrives, since RegisterNewFish adds to it directly.
        /// </summary>
        public List<FishID> _newGetFishes;
        public IReadOnlyList<FishID> NewGetFishes => _newGetFishes;

        private Sequence _sequence;
        private FishIllustrationSlot _selectSlot;

        public void Init()
        {
            _closeButton.onClick.AddListener(() => EventDispatcher.Raise(new RequestCloseHeroineBookEvent()));

            _newGetFishes = new();
        }
        public void SubscribeObserver()
        {
            // A sequence counts as idle when it is null, no longer active, or not playing.
            System.Func<Sequence, bool> isNotInSequence = (Sequence dotween) => dotween == null || !dotween.active || dotween.IsPlaying() == false;

            void Update(bool isAnimate = true)
            {
                // While the screen is visible, an animated update returns early if a story is
                // playing, a billboard is open or the previous sequence is still running. A hidden
                // screen skips this check.
                if (this.isActiveAndEnabled && 
                    isAnimate && 
                    (StoryBoard.IsPlaying || Billboard.AnyOpened || isNotInSequence(_sequence) == false))
                {
                    GDebug.Log("Could not update FishIllustration for animation inrupt.");
                    return;
                }

                GDebug.Log($"[{nameof(FishIllustration)}] isAnimate : {isAnimate}");
                if (isAnimate)
                {
                    // Killing the old sequence first keeps only one new-fish animation driving the
                    // slots.
                    _sequence?.Kill();

                    _sequence = DOTween.Sequence();
                    _sequence.Append(NewFishSequence());
                    _sequence.SetLink(this.gameObject);
                    _sequence.Play();
                }
                else
                {
                    if (Refresh() == false)
                    {
                        // 変えるところない
                    }
                    // The non-animated path rebuilds at once and discards the pending list, so
                    // those fish get no fade-in.
                    _newGetFishes.Clear();
                }
            }

            // isInLoad is true from AfterSceneLoadEvent until AfterSceneCompleteLoadEvent;
            // UpdateHeroineEvent is ignored in that window.
            var isInLoad = false;
            EventDispatcher.OnEvent<AfterSceneLoadEvent>(this.gameObject, (_) => isInLoad = true);
            EventDispatcher.OnEvent<AfterSceneCompleteLoadEvent>(this.gameObject, (_) => isInLoad = false);

            // Events flagged IsInitialize are never queued as new, so they never animate.
            EventDispatcher.OnEvent<FishGetEvent>(this.gameObject, (v) =>
            {
                if (v.IsInitialize == false) RegisterNewFish(v.FishID);
            });
            EventDispatcher.OnEvent<AfterFocusModeEvent>(this.gameObject, (v) => Update(v.IsAnimation));

            EventDispatcher.OnEvent<LanguageChangedEvent>(this.gameObject, (_) => ApplyLocalizeData().Forget());
            EventDispatcher.OnEvent<UpdateHeroineEvent>(this.gameObject, (_) =>
            {
                if (isInLoad == false) Update();
            });
        }

        public async UniTask ApplyLocalizeData()
        {
            _titleText.text = LocalizedAssetLoader.LocalizeText("HeroineFishPage_Title");
        }

        public override async UniTask OpenUI()
        {
            await ApplyLocalizeData();

            // When the screen is not yet active, the grid is rebuilt without animation and the
            // pending list is cleared before opening.
            if (isActiveAndEnabled == false)
            {
                Refresh();
                _newGetFishes.Clear();
            }

            // Forces layout so the rows built by Refresh have positions before the base open runs.
            Canvas.ForceUpdateCanvases();
            _canvasGroup.interactable = true;
            await base.OpenUI();
        }

        public override async UniTask CloseUI()
        {
            HidePopup();

            _canvasGroup.interactable = false;
            await base.CloseUI();
        }

        /// <summary>
        /// 図鑑登録スロット、<paramref name="slot"/>が選択された.
        /// </summary>
        public void ShowPopup(FishIllustrationSlot slot)
        {
            GDebug.Log($"Select {slot.FishID}.");

            // Tapping the already selected slot acts as a toggle and closes the popup.
            if (_selectSlot == slot)
            {
                HidePopup();
                return;
            }

            if (_selectSlot != null)
                _selectSlot.Unselect();

            _selectSlot = slot;
            _selectSlot.Select();

            // The content is filled at once, but opening is deferred to a sequence callback linked
            // to this object, so it is dropped if the object is destroyed first.
            _fishIllustrationPopup.Init(_selectSlot.FishID);

            var sequence = DOTween.Sequence();
            sequence.AppendCallback(OpenPopup);
            sequence.SetLink(this.gameObject);
            sequence.Play();
        }
        /// <summary>
        /// 図鑑登録詳細を非表示にする.
        /// </summary>
        public void HidePopup()
        {
            // With nothing selected the popup counts as closed, so repeated calls, such as from
            // CloseUI, do nothing.
            if (_selectSlot == null)
            {
                return;
            }

            _selectSlot.Unselect();
            _selectSlot = null;

            var sequence = DOTween.Sequence();
            sequence.AppendCallback(ClosePopup);
            sequence.SetLink(this.gameObject);
            sequence.Play();
        }

        public bool Focus(int lineIndex)
        {
            // Returns false without scrolling when IsUsableIndex rejects the index or that row has
            // no slots.
            if (ActiveSlotLines.IsUsableIndex(lineIndex) == false || ActiveSlotLines[lineIndex].SlotCount == 0)
                return false;

            _slotLinePrefab.GetComponentInChildren<LayoutGroup>(true).transform.MoveContentRange(_lineParent.transform, lineIndex, lineIndex);

            return true;
        }


        public bool Refresh()
        {
            var playData = FishMaster.Instance.PlayData;

            // Unknown entries are dropped from both lists; a caught list of [Unknown, A, B] shows
            // as 2 in the counter.
            var allList = playData.ReactiveAllFishIDList.Value.AsEnumerable()
                .Where(v => v != FishID.Unknown);
            var getList = playData.ReactiveGetFishIDList.Value.AsEnumerable()
                .Where(v => v != FishID.Unknown);

            var allFishCount = allList.Count();
            _progressText.text = $"{getList.Count()} / {allFishCount}";

            //  並び順をIDが若い順に
            var sortedList = getList.OrderBy(v => v).ToList();

            // 行の数を算出する.
            int rine = UnityEngine.Mathf.CeilToInt(sortedList.Count() / 8f);

            // スロットに後ろから詰める.
            for (int l = ActiveSlotLines.Count - 1; l > rine - 1; l--)
            {
                // 数より多いものは除去.
                var slotLine = ActiveSlotLines[l];
                // With 5 active rows and rine 3, rows 4 and 3 are hidden and sent to the end, but
                // they stay in ActiveSlotLines for later reuse.
                slotLine.gameObject.SetActive(false);
                slotLine.transform.SetAsLastSibling();
            }

            // Row l takes the sorted items at indexes 8l to 8l+7. For 17 fish, rine is 3: rows 0
            // and 1 get 8 fish each, and row 2 gets 1 fish with its other slots empty.
            for (int l = 0; l < rine; l++)
            {
                // クエリの取得
                var qureyList = sortedList
                    .Where((fish, i) => l * 8 <= i && i < (l + 1) * 8)
                    .ToList();

                // スロットオブジェクトの取得
                if (ActiveSlotLines.IsUsableIndex(l) == false)
                {
                    // A pooled row is fetched only when ActiveSlotLines has no usable entry at l,
                    // so hidden rows are reused in place first.
                    SlotLinePool.Get(out var newLine, _lineParent, new(), false);
                    ActiveSlotLines.Add(newLine);
                }
                var line = ActiveSlotLines[l];
                line.gameObject.SetActive(true);
                // Moving each row last, in order from l = 0, lays the active rows out in row order
                // ahead of the hidden ones.
                line.transform.SetAsLastSibling();

                // スロットの初期化
                line.Init(this, qureyList);
            }

            // True when at least one real fish has been caught.
            return sortedList.Count() > 0;
        }

        public FishIllustration()
        {
            SlotLinePool.DontDestroyOnLoad = true;
        }

        /// <summary>
        /// Each new catch restarts the whole animation, which covers every fish queued so far, not
        /// only this one.
        /// </summary>
        private void RegisterNewFish(FishID fishID)
        {
            _newGetFishes.Add(fishID);

            _sequence?.Kill();

            _sequence = DOTween.Sequence();
            _sequence.Append(NewFishSequence());
            _sequence.SetLink(this.gameObject);
            _sequence.Play();
        }

        /// <summary>
        /// 開く.
        /// </summary>
        public Sequence OpenSequence()
        {
            Focus(0);

            var sequence = DOTween.Sequence();
            // Refresh runs when the sequence starts, then the canvas group fades from 0 to 1 over
            // one second; SetUpdate(true) makes the fade ignore Time.timeScale.
            sequence.AppendCallback(() =>
            {
                Refresh();
                _newGetFishes.Clear();
            });
            sequence.Append(_canvasGroup.DOFade(1f, 1f).From(0f).SetUpdate(true));

            return sequence;
        }
        /// <summary>
        /// 獲得Animation.
        /// </summary>
        public Sequence NewFishSequence()
        {
            // fadeSlotIndex counts slots whose fade has finished; Wait polls each frame until that
            // count is below the given index.
            var fadeSlotIndex = 0;

            async UniTask Wait(int index)
            {
                await UniTask.WaitUntil(() =>
                {
                    return fadeSlotIndex < index;
                });
            }
            int StepCount(Sequence sequence)
            {
                // Converts the duration into 0.1-second steps. For one new fish the sequence lasts
                // 0.25 + 1 + 3 + 0.5 + 0.25 = 5 seconds, giving 50.
                return sequence.Duration() > 0 ? (int)(sequence.Duration() / 0.1f) : 0;
            }

            // The grid is rebuilt first so the new fish already have slot objects under
            // _lineParent when they are searched.
            Refresh();

            const string bellSE = "AlertAlga";
            var sequence = DOTween.Sequence();
            sequence.AppendInterval(0.25f);
            sequence.AppendCallback(() => SoundHelper.PlaySE(bellSE));
            sequence.AppendInterval(1f);
            // More than 8 queued fish focus row 1 instead of row 0.
            sequence.AppendCallback(() => Focus(NewGetFishes.Count <= 8 ? 0 : 1));
            foreach (var newGetFish in NewGetFishes)
            {
                var slot = _lineParent.GetComponentsInChildren<FishIllustrationSlot>()
                    .FirstOrDefault(v => v.FishID == newGetFish);
                // A queued fish with no slot adds no interval, fade or sound.
                if (slot == null) continue;

                sequence.AppendInterval(3f);
                var fade = DOTween.Sequence();
                foreach (var image in slot.GetComponentsInChildren<Image>())
                    fade.Join(image.DOFade(image.color.a, 0.5f).From(0f));
                sequence.Append(fade);
                sequence.AppendCallback(() => fadeSlotIndex++);
                sequence.AppendCallback(() => SoundHelper.PlaySE(bellSE));
            }
            sequence.AppendInterval(0.25f);
            sequence.AppendCallback(async () =>
            {
                // The queue is cleared only when the end callback runs, after which the view
                // returns to row 0.
                _newGetFishes.Clear();
                await Wait(StepCount(sequence));
                Focus(0);
            });

            return sequence;
        }
        /// <summary>
        /// 詳細を開く.
        /// </summary>
        public void OpenPopup()
        {
            _fishIllustrationPopup.OpenUI().Forget();
        }
        /// <summary>
        /// 詳細を閉じる.
        /// </summary>
        public void ClosePopup()
        {
            _fishIllustrationPopup.CloseUI().Forget();
        }
    }
}
