/*
 * Shows one notice: fades in over 0.2 s, stays for the given duration, then fades out over 0.2 s.
 * Show finishes after the whole sequence, for example 2.4 s for a duration of 2. Hide stops the
 * sequence and makes the notice invisible at once.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public class NoticeItem : MonoBehaviour
    {
        [SerializeField]
        public CanvasGroup _canvasGroup;
        [SerializeField]
        public RectTransform _rectTransform;
        [SerializeField]
        public UnityEngine.UI.Text _text;

        public Sequence _sequence;

        // Fades in, stays for the duration, fades out
        public async UniTask Show(string message, float duration)
        {
            _text.text = message;
            _canvasGroup.alpha = 0f;

            // Killing the previous sequence lets a reused notice start over without two fades
            // fighting.
            _sequence?.Kill();
            _sequence = DOTween.Sequence()
                .Append(_canvasGroup.DOFade(1f, 0.2f))
                .AppendInterval(duration)
                .Append(_canvasGroup.DOFade(0f, 0.2f));

            await _sequence.AsyncWaitForCompletion();
        }
        
        public void Hide()
        {
            _sequence?.Kill();
            _canvasGroup.alpha = 0f;
        }
    }
}
