/*
 * Fades the fishing screen's canvas group in on open and out on close, and routes the exit button
 * to a cancel request on the Fishing it was given. OpenUI and CloseUI each build a sequence into
 * _sequence, then wait until a kill callback sets it back to null.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.Content.Fishing;
using UnityEngine;
using UnityEngine.UI;


namespace Obmelia.PlayScene
{
    public partial class FishingUI : ClosableUI, IInitializable<Fishing>
    {
        [SerializeField] public CanvasGroup _canvasGroup;
        [SerializeField] public GameObject _mainPanel;
        [Space]
        [SerializeField] public Button _exitButton;

        public Sequence _sequence;
        public Fishing _fishing;

        public void Init(Fishing fishing)
        {
            _fishing = fishing;
            // Bound to the virtual method, so a subclass override such as SeaFishingUI's runs on
            // exit; each call to Init adds another listener.
            _exitButton.onClick.AddListener(OnCloseRequest);
        }
        public override async UniTask OpenUI()
        {
            await base.OpenUI();
            _sequence = ToOpenSeq();
            _sequence.Play();
            await UniTask.WaitUntil(() => _sequence == null);
        }
        public override async UniTask CloseUI()
        {
            await base.CloseUI();
            _sequence = GetCloseSeq();
            _sequence.Play();
            await UniTask.WaitUntil(() => _sequence == null);
        }
        public override void OnCloseRequest()
        {
            _fishing.TryCancel();
        }
        public Sequence ToOpenSeq()
        {
            // The current alpha is the fade target: for example, 1 means it is set to 0 and
            // tweened back to 1 over 0.25 s.
            float originalCanvasGroupAlpha = _canvasGroup.alpha;

            _canvasGroup.alpha = 0;
            _mainPanel.SetActive(true);
            _sequence = DOTween.Sequence();

            _sequence.Join(DOTween.To(() => _canvasGroup.alpha, (a) => _canvasGroup.alpha = a, originalCanvasGroupAlpha, 0.25f))
                .OnKill(() => _canvasGroup.alpha = originalCanvasGroupAlpha);

            // The sequence is killed after it completes, and nulling _sequence here is what ends
            // OpenUI's wait.
            _sequence.OnKill(() => _sequence = null);

            return _sequence;
        }
        public void ExitTweenSeqOpen()
        {
            _sequence.Complete();
        }
        public Sequence GetCloseSeq()
        {
            float originalCanvasGroupAlpha = _canvasGroup.alpha;

            _sequence = DOTween.Sequence();

            _sequence.Join(DOTween.To(() => _canvasGroup.alpha, (a) => _canvasGroup.alpha = a, 0, 0.25f));

            _sequence.OnComplete(() => _mainPanel.SetActive(false));
            // The kill runs after OnComplete has hidden the panel, restoring the pre-fade alpha so
            // the next ToOpenSeq reads it as its target again.
            _sequence.OnKill(() =>
            {
                _canvasGroup.alpha = originalCanvasGroupAlpha;
                _sequence = null;
            });

            return _sequence;
        }
    }
}
