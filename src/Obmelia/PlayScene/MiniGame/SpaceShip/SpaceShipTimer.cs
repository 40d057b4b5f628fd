/*
 * Drives the countdown clock of the space ship minigame. StartTimer fades and scales the clock in,
 * then builds one DOTween sequence that drains the slider from 1 to 0 over _timeLimit seconds,
 * with PlayBounce calls inserted at fixed fractions of that time. Each bounce checks that sequence
 * and appends its own colour flash and sound to it. RemainTime turns the slider value back into
 * seconds, and SpaceShip polls it to schedule bullets. Init must run before StartTimer so the
 * owner is set and the clock starts hidden; EndTimer, StopBounce and OnDisable kill the shared
 * sequences.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.SpaceShip
{
    /// <summary>
    /// 미니 게임_우주선_타이머
    /// </summary>
    public class SpaceShipTimer : MonoBehaviour, IInitializable<SpaceShip>
    {
        [SerializeField] public CanvasGroup _canvasGroup;
        [SerializeField] public RectTransform _clockRectTransform;
        [SerializeField] public Slider _slider;
        [SerializeField] public Image _fillImage;

        /// <summary>
        /// Full countdown in seconds; it also scales every bounce insert time and RemainTime.
        /// </summary>
        [Space(10), SerializeField] public float _timeLimit;

        [SerializeField] public Color _normalColor = Color.white;
        [SerializeField] public Color _bounceColor = new Color32(255, 96, 64, 255);
        [SerializeField] public Color _dangerColor = Color.red;

        [Space(10), SerializeField] public AudioClip _tickAudioClip; // 타이머 효과음
        [SerializeField] public AudioClip _fastTickAudioClip; // 급한 타이머 효과음

        public float _value;
        public float _maxValue;

        public Sequence _bounceSequence;
        public Sequence _showHideSequence;

        public SpaceShip _spaceShip;

        /// <summary>
        /// The slider runs from 1 down to 0, so with _timeLimit 10 and the slider at 0.25 this
        /// returns 2.5 seconds left.
        /// </summary>
        public float RemainTime { get => _slider.value * _timeLimit; }

        public void Init(SpaceShip spaceShip) {
            _spaceShip = spaceShip;

            ResetState();
        }

        public void ResetState() {
            // The clock starts transparent and at zero scale so that Show's fade and scale-up
            // animate from nothing.
            _canvasGroup.SetAlpha(0f);
            _clockRectTransform.localScale = Vector3.zero;


            _slider.value = 1f;
            // A zero-length tween puts the fill back to the normal colour at once.
            _fillImage.DOColor(_normalColor, 0f).SetAutoKill(false);

            _bounceSequence.Kill();

            _showHideSequence.Kill();
        }

        public void StartTimer() {
            Show();
            TimerProcess();
        }

        public void EndTimer() {
            _bounceSequence?.Kill();
            _showHideSequence?.Kill();
        }

        public void TimerProcess() {
            transform.position = Vector3.zero;

            Sequence seqeunce = DOTween.Sequence();
            // Insert times are absolute within the sequence. With _timeLimit 20, bounces are
            // scheduled at 3, 6.67, 10, 12, 13.33, 16, 18, 19 and 19.8 seconds, while the linear
            // slider drain fills the whole 20 seconds.
            seqeunce.Append(_slider.DOValue(0.0f, _timeLimit).SetEase(Ease.Linear))
                .Insert(_timeLimit * 0.15f, Extension.ActionTo(0f, 1f, (x) => PlayBounce(x)))
                .Insert(_timeLimit * 0.33333f, Extension.ActionTo(0f, 1f, (x) => PlayBounce(x)))
                .Insert(_timeLimit * 0.5f, Extension.ActionTo(0f, 1f, (x) => PlayBounce(x)))
                .Insert(_timeLimit * 0.6f, Extension.ActionTo(0f, 1f, (x) => PlayBounce(x)))
                .Insert(_timeLimit * 0.666666f, Extension.ActionTo(0f, 1f, (x) => PlayBounce(x)))
                .Insert(_timeLimit * 0.8f, Extension.ActionTo(0f, 1f, (x) => PlayBounce(x)))
                .Insert(_timeLimit * 0.9f, Extension.ActionTo(0f, 1f, (x) => PlayBounce(x)))
                .Insert(_timeLimit * 0.95f, Extension.ActionTo(0f, 1f, (x) => PlayBounce(x)))
                .Insert(_timeLimit * 0.99f, Extension.ActionTo(0f, 1f, (x) => PlayBounce(x)))
                .AppendInterval(0f) // Duration bug fix
                .SetEase(Ease.Linear);

            // Stored so that PlayBounce can test IsPlaying and append to it, and so that the end
            // and disable paths can kill it.
            _bounceSequence = seqeunce;
        }

        public void PlayBounce(float strength) {
            // A strength of 0 does nothing, and neither does a bounce that arrives when the timer
            // sequence is not playing.
            if (strength == 0 || _bounceSequence.IsPlaying() == false) {
                return;
            }

            Sequence sequence = DOTween.Sequence();
            // Every duration scales with strength. At 1, an empty 0.25 s value tween sets the
            // length, and the fill yoyos toward _bounceColor in 8 loops of 0.125 s. At 0.5 it is 4
            // loops of 0.0625 s. An even loop count ends on the starting colour.
            sequence.Append(Extension.CreateValue(0f, 0f, 0.25f * strength))
                .Insert(0f, _fillImage.DOColor(_bounceColor, 0.125f * strength).SetEase(Ease.OutSine).SetLoops(Mathf.RoundToInt(8 * strength), LoopType.Yoyo))

                // 종 소리 
                .Insert(0f, Extension.CreateValue(0f, 0f, 0f).OnStart(() => SoundManager.Instance.PlayOneShot(_fastTickAudioClip)));

            // The flash is appended to the running timer sequence rather than played on its own,
            // so killing that sequence also stops it.
            _bounceSequence.Append(sequence);
        }

        public void StopBounce() {
            _bounceSequence?.Kill();
        }

        public void Show() {
            Sequence sequence = DOTween.Sequence();
            // An empty 0.5 s value tween fixes the length. The fade and the scale run alongside
            // it, and a zero-length tween plays the tick sound through OnStart when the sequence
            // begins.
            sequence.Append(Extension.CreateValue(0f, 0f, 0.5f))
                .Insert(0f, _canvasGroup.DOFade(1f, 0.5f).SetEase(Ease.InOutSine))
                .Insert(0f, _clockRectTransform.DOScale(1f, 0.5f).SetEase(Ease.OutExpo))
                .Insert(0f, Extension.CreateValue(0f, 0f, 0f).OnStart(() => SoundManager.Instance.PlayOneShot(_tickAudioClip)));

            _showHideSequence = sequence;
        }

        public void Hide() {
            Sequence sequence = DOTween.Sequence();
            // The shrink takes 0.5 s. The fade starts at 0.25 s and lasts 0.25 s, so the alpha
            // reaches 0 just as the scale does.
            sequence
                .Append(_clockRectTransform.DOScale(0f, 0.5f).SetEase(Ease.OutExpo))
                .Insert(0.25f, _canvasGroup.DOFade(0f, 0.25f).SetEase(Ease.InOutSine));

            _showHideSequence = sequence;
        }

        public void OnDisable() {
            // Disabling hides the clock, sets the fill material's "_Multiplier" float to 0 and
            // kills both sequences.
            _canvasGroup.SetAlpha(0f);
            _fillImage.material.SetFloat("_Multiplier", 0);

            _bounceSequence?.Kill();
            _showHideSequence?.Kill(); 
        }
    }
}
