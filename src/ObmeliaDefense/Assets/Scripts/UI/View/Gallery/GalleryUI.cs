/*
 * Fades the gallery window in and out through its canvas group and tells the gallery list when it
 * opens or closes. Init hides the window at alpha 0. OpenUI activates the window and the list,
 * starts the list and fades to 1. CloseUI fades to 0, stops the list, then deactivates the window.
 * Both go through Fade, which replaces any fade still running.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Utage;

namespace Obmelia
{
    // 立ち絵ギャラリー
    public class GalleryUI : ClosableUI, IInitializable, ILocalizable
    {
        [UnityEngine.SerializeField]
        public UnityEngine.CanvasGroup _canvasGroup; // ギャラリー全体のキャンバスグループ
        [UnityEngine.SerializeField]
        public UnityEngine.UI.Text _titleText; // タイトルテキスト
        [UnityEngine.SerializeField]
        [UnityEngine.Space]
        public GalleryView _view; // ギャラリー一覧のUI全体

        public DG.Tweening.Sequence _sequence;

        public const float FadeTime = 0.3f;

        // 初期化
        public void Init()
        {
            // Starting at alpha 0 makes the first OpenUI fade in from nothing.
            _canvasGroup.alpha = 0f;
            gameObject.SetActive(false);
        }

        // ローカライズデータを適用
        public async UniTask ApplyLocalizeData()
        {
            if (_titleText != null) _titleText.text = LocalizeManager.LocalizeText(UILocalizeKey.GalleryTitle);
            await UniTask.CompletedTask;
        }

        // UIを開く
        public override async UniTask OpenUI()
        {
            // The window and the list must be active before OnOpen, because OnOpen starts a
            // coroutine on the list.
            gameObject.SetActive(true);
            if (_view != null)
            {
                _view.gameObject.SetActive(true);
                _view.OnOpen();
            }
            await Fade(1f);
        }

        // UIを閉じる
        public override async UniTask CloseUI()
        {
            await Fade(0f);
            if (_view != null) _view.OnClose();
            gameObject.SetActive(false);
        }

        public override void OnCloseRequest() => CloseUI().Forget();

        public async UniTask Fade(float alpha)
        {
            // Kills a fade that is still running, so a close started during an open does not fight
            // it over alpha.
            _sequence?.Kill();
            // Input is blocked as soon as a fade-out starts, and allowed as soon as a fade-in
            // starts.
            _canvasGroup.blocksRaycasts = alpha > 0f;
            _sequence = DOTween.Sequence().Append(_canvasGroup.DOFade(alpha, FadeTime));
            await _sequence.AsyncWaitForCompletion();
        }
    }
}
