/*
 * Plays a full-screen day transition. The panel fades in, and the old day number appears while
 * four circles expand. The circles then shrink back, the number switches to the new day, and
 * everything fades out. Show builds one DOTween sequence per call and returns only when it ends,
 * so callers can await the whole transition.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class DayChangeUI : MonoBehaviour, IInitializable
    {
        [SerializeField] public CanvasGroup _canvasGroup;
        
        [Space]
        [SerializeField] public GameObject _circle1;
        [SerializeField] public GameObject _circle2;
        [SerializeField] public GameObject _circle3;
        [SerializeField] public GameObject _circle4;

        [Space] 
        [SerializeField] public CanvasGroup _dayCanvasGroup;
        [SerializeField] public Text _dayText;

        public Sequence _sequence;
        
        public void Init()
        {
            
        }

        /// <summary>
        /// Both canvas groups start at alpha 0 and the old day shows first. The run takes about 3.1
        /// seconds: fades and expansion end near 0.9s, followed by a 0.3s pause, a 0.7s shrink, a
        /// 0.6s text fade, a 0.3s pause and a 0.3s panel fade.
        /// </summary>
        public async UniTask Show(int from, int to)
        {
            _sequence = DOTween.Sequence();
            
            _canvasGroup.alpha = 0f;
            _dayCanvasGroup.alpha = 0f;

            _dayText.text = $"{from}";

            // Targets are the circles' scales read now, before the expansion, so this sequence
            // returns each circle to the size it had when Show was called.
            var circleBackSequence = DOTween.Sequence();
            circleBackSequence.Join(_circle1.transform.DOScale(_circle1.transform.localScale, 0.7f)
                .SetEase(Ease.InExpo));
            circleBackSequence.Join(_circle2.transform.DOScale(_circle2.transform.localScale, 0.7f)
                .SetEase(Ease.InExpo));
            circleBackSequence.Join(_circle3.transform.DOScale(_circle3.transform.localScale, 0.7f)
                .SetEase(Ease.InExpo));
            circleBackSequence.Join(_circle4.transform.DOScale(_circle4.transform.localScale, 0.7f)
                .SetEase(Ease.InExpo));

            var circleSequence = DOTween.Sequence();
            circleSequence.Join(_circle1.transform.DOScale(19, 0.7f)
                .SetEase(Ease.OutExpo));
            circleSequence.Join(_circle2.transform.DOScale(17, 0.7f)
                .SetEase(Ease.OutExpo));
            circleSequence.Join(_circle3.transform.DOScale(12, 0.7f)
                .SetEase(Ease.OutExpo));
            circleSequence.Join(_circle4.transform.DOScale(9, 0.7f)
                .SetEase(Ease.OutExpo));

            _sequence.Append(_canvasGroup.DOFade(1f, 0.2f));
            _sequence.Append(_dayCanvasGroup.DOFade(1f, 0.6f));
            _sequence.Join(circleSequence);
            _sequence.AppendInterval(0.3f);
            _sequence.Append(circleBackSequence);
            _sequence.AppendCallback(() =>
            {
                _dayText.text = $"{to}";
            });
            _sequence.Append(_dayCanvasGroup.DOFade(0f, 0.6f));
            _sequence.AppendInterval(0.3f);
            _sequence.Append(_canvasGroup.DOFade(0f, 0.3f));

            await _sequence.AsyncWaitForCompletion();
        }
    }
}
