/*
 * Shows the flower-pot minigame's clear or fail result. ShowClear and ShowFail activate the
 * matching panel, reset the canvas group to alpha 0, build the sequence, play the matching sound
 * and await the sequence until it completes or is killed. The clear sequence fades in the clear
 * text and canvas, punches the text and plays a particle effect, holds, then hides the text. The
 * fail sequence slides the fail text up from 720 units below, fades in the canvas, holds two
 * seconds and slides the text back down.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // 화분 미니게임 완료 시 화면 설정
    public partial class MiniGameResultUI : MonoBehaviour, IInitializable
    {
        [SerializeField]
        public GameObject _mainanel;
        [SerializeField]
        public CanvasGroup _canvasGroup;

        [Space(10)]
        [SerializeField]
        public GameObject _clearPanel;
        [SerializeField]
        public Image _clearText;
        [SerializeField]
        public ParticleSystem _clearEffect;
        [SerializeField]
        public AudioClip _clearAudioClip;

        [Space(10)]
        [SerializeField]
        public GameObject _failPanel;
        [SerializeField]
        public Image _failText;
        [SerializeField]
        public AudioClip _failAudioClip;

        public Sequence _sequence;

        /// <summary>
        /// Rest position of the fail text, recorded on the first fail sequence and reused
        /// afterwards, so a run that leaves the text 720 units below does not shift later runs.
        /// </summary>
        private Vector2? _originalFailTextPosition;

        #region Init
        public void Init()
        {
            _mainanel.gameObject.SetActive(false);

            _clearPanel.SetActive(false);
            _failPanel.SetActive(false);

            _canvasGroup.alpha = 0;
        } 
        #endregion

        #region Show
        public async UniTask ShowClear()
        {
            _mainanel.gameObject.SetActive(true);
            _clearPanel.SetActive(true);

            _canvasGroup.alpha = 0;

            var sequence = CreateShowClearSequence();

            _AudioManager.PlayPlayerSFX(_clearAudioClip);

            await UniTask.WaitUntil(() => !sequence.IsActive() || sequence.IsComplete());
        }

        public async UniTask ShowFail()
        {
            _mainanel.gameObject.SetActive(true);
            _failPanel.SetActive(true);

            _canvasGroup.alpha = 0;

            var sequence = CreateShowFailSequence();

            _AudioManager.PlayPlayerSFX(_failAudioClip);

            await UniTask.WaitUntil(() => !sequence.IsActive() || sequence.IsComplete());
        }

        public Sequence CreateShowClearSequence()
        {
            var sequence = DOTween.Sequence();

            sequence.Append(_clearText.gameObject.CreateShowSequence(0.25f));
            sequence.Join(_canvasGroup.DOFade(1, 0.25f).SetEase(Ease.Linear));

            // At 0.25 s, when the canvas fade ends, the punch and particles start. The punch is a
            // separate tween rather than part of the sequence, so killing _sequence does not stop
            // it.
            sequence.InsertCallback(0.25f, () =>
            {
                _clearText.transform.DOPunchScale(new(0.1f, 0.1f), 0.25f).SetLoops(2, LoopType.Yoyo);
                _clearEffect.Play();
            });

            sequence.AppendInterval(0.75f);

            sequence.Append(_clearText.gameObject.CreateHideSequence(0.25f));

            _sequence = sequence;

            return sequence;
        }

        public Sequence CreateShowFailSequence()
        {
            var originalFailTextPosition = _originalFailTextPosition ??= _failText.rectTransform.anchoredPosition;

            var sequence = DOTween.Sequence();

            sequence.AppendCallback(() =>
            {
                _mainanel.gameObject.SetActive(true);
                _failPanel.SetActive(true);

                _canvasGroup.alpha = 0;
            });

            sequence.Join(_failText.rectTransform.DOAnchorPos(originalFailTextPosition, 0.25f).From(originalFailTextPosition - new Vector2(0, 720)).SetEase(Ease.OutCirc));
            sequence.Join(_failText.DOColor(Color.white, 0.2f).From(Color.white.Transparent()).SetEase(Ease.Linear));

            // Appended, so the canvas fades in from 0.25 to 0.5 s, after the text has arrived. The
            // hold then runs to 2.5 s and the exit ends at 2.75 s.
            sequence.Append(_canvasGroup.DOFade(1, 0.25f).SetEase(Ease.Linear));

            sequence.AppendInterval(2f);

            sequence.Append(_failText.rectTransform.DOAnchorPos(originalFailTextPosition - new Vector2(0, 720), 0.25f).SetEase(Ease.InCirc));
            sequence.Join(_failText.DOColor(Color.white.WithAlpha(0), 0.2f).SetEase(Ease.Linear));

            _sequence = sequence;

            return sequence;
        } 
        #endregion
    }
}
