/*
 * Shows a countdown slider for a mini-game and fails the game when the remaining time reaches
 * zero. The component's enabled flag switches checking on and off: StartCheckFail and EndCheckFail
 * flip it and fade the canvas in or out, and CheckFail does nothing while the component is
 * disabled. CheckFail copies _value to the slider, starts an endless clock shake below
 * _bounceThreshold, and calls the mini-game's Fail at zero or below.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class MiniGameTimeLimit : MiniGameFailLogicBase, IShowable
    {
        [SerializeField] public CanvasGroup _canvasGroup;
        [SerializeField] public RectTransform _clockRectTransform;
        [SerializeField] public Slider _slider;
        [SerializeField] public Image _fillImage;

        [Space]
        [SerializeField] public float _timeLimit;
        [SerializeField] public float _bounceThreshold;
        [SerializeField] public Color _normalColor;
        [SerializeField] public Color _bounceColor;
        [SerializeField] public Color _dangerColor;

        [Space]
        [SerializeField] public AudioClip _tickAudioClip;
        [SerializeField] public AudioClip _fastTickAudioClip;

        /// <summary>
        /// Remaining time shown by the slider; ResetState sets it and _maxValue to _timeLimit.
        /// </summary>
        public float _value;
        public float _maxValue;
        public Sequence _bounceSequence;
        public Sequence _showHideSequence;

        /// <summary>
        /// Stops any shake, refills the slider to the full limit and fades the canvas out.
        /// </summary>
        public override void ResetState()
        {
            StopBounce();

            _value = _timeLimit;
            _maxValue = _timeLimit;

            _slider.minValue = 0;
            _slider.maxValue = _maxValue;
            _slider.value = _value;

            Hide();
        }

        public override void StartCheckFail()
        {
            // Guarded so that a second start does not restart the fade-in.
            if (enabled)
            {
                return;
            }
            enabled = true;

            Show();
        }

        public override void EndCheckFail()
        {
            if (!enabled)
            {
                return;
            }
            // Setting enabled to false runs OnDisable at once, which kills the shake and any
            // running fade. Hide then starts a new fade-out, so the fade-out still plays.
            enabled = false;

            Hide();
        }

        public void CheckFail()
        {
            if (!enabled)
            {
                return;
            }

            _slider.value = _value;

            // A shake only starts when none is playing, and it loops forever, so its strength is
            // fixed at the moment it starts. Lerp clamps its factor to 0..1. With a threshold of
            // 10, the strength is 1.0 from 10 down to 5, 1.75 at 2.5 and 2.5 at 0.
            if (_value <= _bounceThreshold)
            {
                if (_bounceSequence == null || !_bounceSequence.IsPlaying())
                {
                    PlayBounce(Mathf.Lerp(2.5f, 1.0f, _value / (_bounceThreshold / 2.0f)));
                    _fillImage.color = _dangerColor;
                }
            }

            // Fail is called on every CheckFail while the value stays at or below zero and the
            // component is still enabled.
            if (_value <= 0.0f)
            {
                _miniGame.Fail();
            }
        }

        /// <summary>
        /// One loop sets the danger colour, then shakes three times for 0.18 s each, toggles the
        /// colour, shakes again, toggles and shakes, about 1.62 s per loop. Starting from the
        /// danger colour, the first toggle gives the bounce colour and the second the normal one,
        /// unless the danger and bounce colours are equal.
        /// </summary>
        public void PlayBounce(float strength)
        {
            StopBounce();

            _bounceSequence = DOTween.Sequence()
            .AppendCallback(() =>
            {
                _fillImage.color = _dangerColor;
            })
            .Append(_clockRectTransform.DOShakePosition(0.18f, strength)
                .SetLoops(3, LoopType.Restart)
                .SetEase(Ease.InOutSine))
            .AppendCallback(() =>
            {
                if (_fillImage.color == _bounceColor)
                {
                    _fillImage.color = _normalColor;
                }
                else
                {
                    _fillImage.color = _bounceColor;
                }
            }).Append(_clockRectTransform.DOShakePosition(0.18f, strength)
                .SetLoops(3, LoopType.Restart)
                .SetEase(Ease.InOutSine))
            .AppendCallback(() =>
            {
                if (_fillImage.color == _bounceColor)
                {
                    _fillImage.color = _normalColor;
                }
                else
                {
                    _fillImage.color = _bounceColor;
                }
            }).Append(_clockRectTransform.DOShakePosition(0.18f, strength)
                .SetLoops(3, LoopType.Restart)
                .SetEase(Ease.InOutSine))
            .SetLink(gameObject)
            .SetLoops(-1);
        }

        public void StopBounce()
        {
            if (_bounceSequence is not null)
            {
                _bounceSequence.Kill();
                _bounceSequence = null;
            }
        }

        /// <summary>
        /// Any earlier show or hide fade is killed first, so two fades never drive the canvas alpha
        /// at once.
        /// </summary>
        public void Show()
        {
            if (_showHideSequence is not null)
            {
                _showHideSequence.Kill();
                _showHideSequence = null;
            }

            _showHideSequence = CreateShowSequence();
        }

        public void Hide()
        {
            if (_showHideSequence is not null)
            {
                _showHideSequence.Kill();
                _showHideSequence = null;
            }

            _showHideSequence = CreateHideSequence();
        }

        /// <summary>
        /// Kills both tweens when the component is disabled, which EndCheckFail triggers.
        /// </summary>
        public void OnDisable()
        {
            StopBounce();

            if (_showHideSequence is not null)
            {
                _showHideSequence.Kill();
                _showHideSequence = null;
            }
        }

        /// <summary>
        /// Each fade lasts 0.25 s from the current alpha and dies with the GameObject.
        /// </summary>
        public Sequence CreateShowSequence()
        {
            var seq = DOTween.Sequence();
            seq.Append(_canvasGroup.DOFade(1.0f, 0.25f));
            seq.SetLink(gameObject);
            return seq;
        }

        public Sequence CreateHideSequence()
        {
            var seq = DOTween.Sequence();
            seq.Append(_canvasGroup.DOFade(0.0f, 0.25f));
            seq.SetLink(gameObject);
            return seq;
        }
    }
}
