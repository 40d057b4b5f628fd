/*
 * Plays the house-work end screen. ShowEnd reveals the panels, builds a DOTween sequence, plays
 * the end sound and awaits the sequence. CreateShowEndSequence drops the end panel in from 720
 * units above while its text and the canvas group fade in, holds for one second, then drops it 720
 * units below while fading out, about 1.5 seconds in all. Init must run first so the canvas group
 * starts at alpha 0 for the fade-in.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // 하우스 일거리 게임 완료 시 화면 설정
    public partial class HouseWorkResultUI : MonoBehaviour, IInitializable
    {
        [SerializeField]
        public GameObject _mainanel;
        [SerializeField]
        public CanvasGroup _canvasGroup;

        [Space(10)]
        [SerializeField]
        public GameObject _endPanel;
        [SerializeField]
        public RectTransform _endPanelRectTransform;
        [SerializeField]
        public Image _endText;
        [SerializeField]
        public AudioClip _endAudioClip;

        public Sequence _sequence;

        #region Init
        public void Init()
        {
            _mainanel.gameObject.SetActive(false);
            _endPanel.SetActive(false);

            _canvasGroup.alpha = 0;
        } 
        #endregion

        #region Methods
        public async UniTask ShowEnd()
        {
            _mainanel.gameObject.SetActive(true);
            _endPanel.SetActive(true);

            var sequence = CreateShowEndSequence();

            _AudioManager.PlayPlayerSFX(_endAudioClip);

            // Returns when the sequence finishes or is killed; the IsActive check keeps a killed
            // sequence from leaving this await pending forever.
            await UniTask.WaitUntil(() => !sequence.IsActive() || sequence.IsComplete());
        }

        public Sequence CreateShowEndSequence()
        {
            var originalAnchoredPosition = _endPanelRectTransform.anchoredPosition;

            // The offset is applied before the tween is built, so the move-in tween animates from
            // 720 above back to the captured rest position.
            _endPanelRectTransform.anchoredPosition = originalAnchoredPosition + new Vector2(0, 720);

            var sequence = DOTween.Sequence();

            sequence.Join(_endPanelRectTransform.DOAnchorPos(originalAnchoredPosition, 0.25f).SetEase(Ease.OutCirc));
            sequence.Join(_endText.DOColor(_endText.color.ConvertSpecificAlpha(0), 0.2f).From().SetEase(Ease.Linear));

            sequence.Join(_canvasGroup.DOFade(1, 0.25f).SetEase(Ease.Linear));

            sequence.AppendInterval(1f);

            sequence.Append(_endPanelRectTransform.DOAnchorPos(originalAnchoredPosition + new Vector2(0, -720), 0.25f).SetEase(Ease.InCirc));
            sequence.Join(_endText.DOColor(_endText.color.WithAlpha(0), 0.2f).SetEase(Ease.Linear));

            sequence.Join(_canvasGroup.DOFade(0, 0.25f).SetEase(Ease.Linear));

            _sequence = sequence;

            return sequence;
        } 
        #endregion
    }
}
