/*
 * Drives a countdown clock display. SetValue takes a remaining time in seconds, clamps it to
 * 0..99999, and plays a tick whenever the whole-second part changes. It writes minutes, seconds
 * and hundredths into three texts, and turns the minute text to the danger color below one minute.
 * PlayBounce shakes the clock sideways while punching its rotation and scale, and stores the
 * running sequence so that a new bounce, StopBounce or disabling the object kills it first.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class HouseWorkTimer : MonoBehaviour
    {
        [SerializeField]
        public RectTransform _clockRectTransform;
        [SerializeField]
        public Text _minuteText;
        [SerializeField]
        public Text _dotText;
        [SerializeField]
        public Text _secondText;

        [Space(10)]
        [SerializeField]
        public Color _normalColor;
        [SerializeField]
        public Color _dangerColor;

        [Space(10)]
        [SerializeField]
        public AudioClip _tickAudioClip;

        public Sequence _bounceSequence;
        public float prevValue;

        public void SetValue(float value)
        {
            var clampedValue = Mathf.Clamp(value, 0, 99999);

            // Compares whole seconds: for example, 10.02 followed by 9.98 floors to 10 and 9 and
            // plays one tick.
            if (Mathf.FloorToInt(clampedValue) != Mathf.FloorToInt(prevValue))
            {
                _AudioManager.PlayPlayerSFX(_tickAudioClip);
            }

            var time = TimeSpan.FromSeconds(clampedValue);

            if (time.Minutes > 0)
            {
                _minuteText.color = _normalColor;
            }
            else
            {
                _minuteText.color = _dangerColor;
            }

            _minuteText.text = string.Format("{0:D2}", time.Minutes);
            _dotText.text = string.Format("{0:D2}", time.Seconds);
            // Hundredths: for 65.5, TimeSpan gives Minutes 1 and Seconds 5, and (65.5 - 65) * 100
            // floors to 50, so the three texts read 01, 05 and 50.
            _secondText.text = string.Format("{0:D2}", Mathf.FloorToInt((float)((time.TotalSeconds - Mathf.FloorToInt((float)time.TotalSeconds)) * 100)));

            prevValue = clampedValue;
        }

        public void PlayBounce(float strength)
        {
            if (_bounceSequence != null)
            {
                _bounceSequence.Kill();
            }

            Sequence CreateBounceSequence()
            {
                var sequence = DOTween.Sequence();

                // With strength 1 the punch is 24 degrees of rotation and 10 percent of scale; the
                // rotation runs 0.125 s twice as a yoyo, matching the 0.25 s scale punch.
                sequence.Join(_clockRectTransform.DOPunchRotation(Vector3.forward * 24 * strength, 0.125f).SetEase(Ease.InOutExpo).SetLoops(2, LoopType.Yoyo));
                sequence.Join(_clockRectTransform.DOPunchScale(Vector3.one * 0.10f * strength, 0.25f).SetEase(Ease.InOutExpo));

                return sequence;
            }

            var originalPosition = _clockRectTransform.anchoredPosition;

            var sequence = DOTween.Sequence();

            sequence.Append(_clockRectTransform.DOAnchorPos(originalPosition + new Vector2(19.5f, 0), 0.25f).SetEase(Ease.OutCirc));

            sequence.Join(CreateBounceSequence());

            sequence.Join(_clockRectTransform.DOAnchorPos(originalPosition + new Vector2(-19.5f, 0), 0.25f).SetDelay(0.125f).SetEase(Ease.OutCirc));

            sequence.Join(CreateBounceSequence());

            // Appended after the 0.375 s mark plus its 0.125 s delay, so the clock returns to its
            // captured position between 0.5 and 0.75 s.
            sequence.Append(_clockRectTransform.DOAnchorPos(originalPosition, 0.25f).SetDelay(0.125f).SetEase(Ease.OutCirc));

            _bounceSequence = sequence;
        }

        public void StopBounce()
        {
            if (_bounceSequence != null)
            {
                _bounceSequence.Kill();
            }
        }

        public void OnDisable()
        {
            if (_bounceSequence != null)
            {
                _bounceSequence.Kill();
            }
        }
    }
}
