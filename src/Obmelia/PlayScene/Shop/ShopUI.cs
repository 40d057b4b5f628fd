/*
 * Shop window that wires tabs and tab pages to one shop, localizes them and plays DOTween
 * sequences for opening, closing and switching tabs. Only one sequence is kept in _sequence, and
 * the previous one is paused before it is replaced. Each sequence turns off the canvas group's
 * interactivity at its start and turns it back on at its end, which blocks input while it plays.
 * Opening fades the dim image to an alpha cached on the first open. Closing fades it to zero,
 * moves the page and then deactivates the window.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Gpm.Ui;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Shop
{
    public partial class ShopUI : ClosableUI, IInitializable<ShopBase>, ILocalizable
    {
        [SerializeField] public CanvasGroup _canvasGroup;
        [SerializeField] public Image _dimImage;
        [SerializeField] public TabController _tabController;
        [Space(K.FLCS)]
        [SerializeField] public ShopTab[] _tabs; // JUST EXISTS LIST
        [SerializeField] public ShopTabPage[] _tabPages;

        /// <summary>
        /// The current animation. It is paused, not killed, when replaced.
        /// </summary>
        public Sequence _sequence;
        /// <summary>
        /// Null until the first open sequence caches the dim image's alpha. Later opens fade back
        /// to this value, because closing leaves the alpha at zero.
        /// </summary>
        private float? _dimImageAlpha;

        //[------------------------]
        //[          Init          ]
        //[------------------------]
        #region INIT
        public void Init(ShopBase shop)
        {
            //---< Tabs >---
            var a = _tabs.Length;
            // Tabs keep their serialized IDs.
            for (var i = 0; i < a; ++i)
                _tabs[i].Init(shop, _tabs[i]._tabID);

            //---< Tab Pages  >---
            a = _tabPages.Length;
            // Pages get their array index as tab ID, so _tabPages must be ordered by tab ID.
            // SetListItems and the current-page lookups index pages the same way.
            for (var i = 0; i < a; ++i)
                _tabPages[i].Init(shop, i);
        }
        #endregion INIT

        //[------------------------]
        //[          Misc          ]
        //[------------------------]
        #region MISC
        public async UniTask ApplyLocalizeData()
        {
            await UniTask.Yield();

            // Array.ForEach takes an Action, so each async lambda runs fire-and-forget. Tab labels
            // are started but not awaited; only the current page below is awaited.
            Array.ForEach(_tabs, async (tab) => await tab.ApplyLocalizeData());

            var index = _tabController.Index;
            await _tabPages[index].ApplyLocalizeData();
        }

        public void SetListItems(int tabID)
        {
            // The page's cells are rebuilt before the tab animation scales the page in.
            _tabPages[tabID].SetListItem();

            _sequence?.Pause();
            _sequence = GetTabSequence();
            _sequence.Play();
        }
        #endregion MISC

        //[-------------------------------]
        //[          UI Control          ]
        //[-------------------------------]
        #region UI CONTROL
        public override async UniTask OpenUI()
        {
            // This is read before GetOpenSequence runs. On the first open the cache is empty, so
            // this takes the current alpha, which is the same value the sequence will cache.
            var originalDimImageAlpha = _dimImageAlpha ?? _dimImage.color.a;

            _sequence?.Pause();
            _sequence = GetOpenSequence();
            _sequence.Play();

            await _sequence.AsyncWaitForCompletion();
            // After the sequence completes, the dim image's alpha is set again to the value read
            // above.
            _dimImage.color = _dimImage.color.SetA(originalDimImageAlpha);
        }

        public override async UniTask CloseUI()
        {
            _sequence?.Pause();
            // This call sets _sequence itself, so it must run before Play.
            SetCloseSequence();
            _sequence.Play();
            await _sequence.AsyncWaitForCompletion();
            // The window is deactivated only after the close animation finishes.
            gameObject.SetActive(false);
        }
        #endregion UI CONTROL

        //[-------------------------------]
        //[          Sequence           ]
        //[-------------------------------]
        #region SEQUENCE
        public Sequence GetTabSequence()
        {
            var sequence = DOTween.Sequence();
            sequence.Pause();
            sequence.AppendCallback(() => _canvasGroup.interactable = false);
            // The dim image fades to full alpha over 0.2 seconds, alongside the interactivity
            // switch-off at the start.
            sequence.Join(_dimImage.DOFade(1, .1f * 2));
            // From() plays this tween from zero scale up to the page's current scale over 0.1
            // seconds.
            sequence.Append(_tabPages[_tabController.Index].transform.DOScale(Vector3.zero, .1f)
                .From()
                .SetEase(K.AnimationCurve.A));
            _tabController._beginAnimation.AddToSequence(sequence);
            sequence.AppendInterval(K.Speed01.Delay);
            sequence.Append(_tabController._playAnimation);
            // The page scales from zero to one over 0.25 seconds, together with the tab
            // controller's play animation, after the begin animation and a delay.
            sequence.Join(_tabPages[_tabController.Index].transform.DOScale(Vector3.one, .25f)
                .From(Vector3.zero)
                .SetEase(K.AnimationCurve.A));
            sequence.AppendCallback(() => _canvasGroup.interactable = true);
            return sequence;
        }

        public void SetTabCloseSequence()
        {
            var sequence0 = DOTween.Sequence();
            // This needs a LetterBox on the parent. When it isn't expanded, the target is raised
            // by twice the letterbox height; for example, a height of 50 moves the page from y 0
            // to y 100 over 0.1 seconds. When it is expanded, the target equals the current
            // position.
            var isExpanded = transform.parent.GetComponent<LetterBox>().IsExpanded;
            var pos = _tabPages[_tabController.Index].transform.localPosition;
            if (!isExpanded)
                pos = new Vector3(pos.x, pos.y + K.LetterBoxHeight * 2, pos.z);
            sequence0.Append(_tabPages[_tabController.Index].transform.DOLocalMove(pos, .1f));
            var sequence = DOTween.Sequence();
            sequence.Pause();
            sequence.AppendCallback(() => _canvasGroup.interactable = false);
            sequence.Join(sequence0);
            sequence.Join(_dimImage.DOFade(0, .1f * 2));
            _tabController._endAnimation.AddToSequence(sequence);
            sequence.AppendCallback(() => _canvasGroup.interactable = true);
            // The new sequence is stored in _sequence without being paused or played here.
            _sequence = sequence;
        }

        public Sequence GetOpenSequence()
        {
            var sequence = DOTween.Sequence();
            sequence.Pause();
            sequence.AppendCallback(() => _canvasGroup.interactable = false);
            // The alpha is cached only once, so every later open reuses the first observed alpha.
            if (_dimImageAlpha == null) _dimImageAlpha = _dimImage.color.a;
            var originalDimImageAlpha = _dimImageAlpha.Value;
            sequence.Join(_dimImage.DOFade(originalDimImageAlpha, .1f * 2));
            sequence.Append(_tabPages[_tabController.Index].transform.DOScale(Vector3.zero, .1f)
                .From()
                .SetEase(K.AnimationCurve.A));
            _tabController._beginAnimation.AddToSequence(sequence);
            sequence.AppendInterval(K.Speed01.Delay);
            sequence.Append(_tabController._playAnimation);
            sequence.Join(_tabPages[_tabController.Index].transform.DOScale(Vector3.one, .25f)
                .From(Vector3.zero)
                .SetEase(K.AnimationCurve.A));
            sequence.AppendCallback(() => _canvasGroup.interactable = true);
            return sequence;
        }

        public void SetCloseSequence()
        {
            var sequence0 = DOTween.Sequence();
            // Same letterbox rule as SetTabCloseSequence: the page rises by twice the letterbox
            // height only when the letterbox isn't expanded.
            var isExpanded = transform.parent.GetComponent<LetterBox>().IsExpanded;
            var pos = _tabPages[_tabController.Index].transform.localPosition;
            if (!isExpanded)
                pos = new Vector3(pos.x, pos.y + K.LetterBoxHeight * 2, pos.z);
            sequence0.Append(_tabPages[_tabController.Index].transform.DOLocalMove(pos, .1f));
            var sequence = DOTween.Sequence();
            sequence.Pause();
            sequence.AppendCallback(() => _canvasGroup.interactable = false);
            sequence.Join(sequence0);
            sequence.Join(_dimImage.DOFade(0, .1f * 2));
            _tabController._endAnimation.AddToSequence(sequence);
            sequence.AppendCallback(() => _canvasGroup.interactable = true);
            _sequence = sequence;
        }
        #endregion SEQUENCE

        //---< User Input >---
        public void OnClickBack()
        {
            DebugTool.LogMethodName("_ Back _");
            // Closing is started without awaiting, so the handler returns immediately.
            _ = CloseUI();
        }
    }
}
