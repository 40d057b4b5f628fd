/*
 * Plays the time-of-day transition, in which a hill picture flips from the old TimeID's sprite to
 * the new one's. Show stages the new sprite on a second, transparent, edge-on image. It then picks
 * one of three flip patterns from the pair of times and, after the flip, swaps the two images'
 * positions and scales.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    public partial class TimeChangeUI : MonoBehaviour, IInitializable
    {
        [SerializeField] public CanvasGroup _canvasGroup;

        [Space]
        [SerializeField] public Transform _pivot;

        [SerializeField] public Image _hillImage;

        [SerializeField] public Image _swapHillImage;

        [SerializeField] public SerializedDictionary<TimeID, Sprite> _hillSprites;

        public Sequence _sequence;
        
        public void Init()
        {
            
        }

        /// <summary>
        /// Takes about 1.35 seconds: a 0.35s panel fade, then a 1s flip. Nothing here fades the
        /// panel back out; it returns to alpha 0 only if the sequence is paused.
        /// </summary>
        public async UniTask Show(TimeID from, TimeID to)
        {
            _sequence = DOTween.Sequence();
            
            // Both times need an entry in _hillSprites, or the indexer throws.
            _hillImage.sprite = _hillSprites[from];

            _canvasGroup.alpha = 0f;

            _swapHillImage.sprite = _hillSprites[to];
            _swapHillImage.color = new Color(_swapHillImage.color.r, _swapHillImage.color.g, _swapHillImage.color.b, 0);
            _swapHillImage.transform.localPosition = GetHillSpriteLocalPosition(to);
            // Evening starts turned 90 degrees on Y and every other time -90, so the image stays
            // edge-on until it rotates.
            _swapHillImage.transform.localEulerAngles = new Vector3(0f, to == TimeID.Evening ? 90f : -90f, 0f);

            var flipSequence = DOTween.Sequence();
            // From Morning, the pivot turns to 90 while the new image turns to face front. The old
            // hill fades out from 0.3s to 0.6s and the new one fades in from 0.5s to 0.8s.
            if (from == TimeID.Morning)
            {
                flipSequence.Append(_pivot.transform.DOLocalRotate(new Vector3(0f, 90f, 0f), 1f));
                flipSequence.Join(_swapHillImage.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 1f));
                flipSequence.Insert(0.3f, _hillImage.DOFade(0f, 0.3f));
                flipSequence.Insert(0.5f, _swapHillImage.DOFade(1f, 0.3f));
            }
            else
            {
                // Towards Night, the same pattern runs with the pivot turning to -90.
                if (to == TimeID.Night)
                {
                    flipSequence.Append(_pivot.transform.DOLocalRotate(new Vector3(0f, -90f, 0f), 1f));
                    flipSequence.Join(_swapHillImage.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 1f));
                    flipSequence.Insert(0.3f, _hillImage.DOFade(0f, 0.3f));
                    flipSequence.Insert(0.5f, _swapHillImage.DOFade(1f, 0.3f));
                }
                else
                {
                    // Any other pair, such as Evening to Morning, turns only the new image to 180.
                    // The old hill fades over the first 0.3s and the new one fades in from 0.7s.
                    flipSequence.Append(_swapHillImage.transform.DOLocalRotate(new Vector3(0f, 180f, 0f), 1f));
                    flipSequence.Join(_hillImage.DOFade(0f, 0.3f));
                    flipSequence.Insert(0.7f, _swapHillImage.DOFade(1f, 0.3f));
                }
            }

            _sequence.Append(_canvasGroup.DOFade(1f, 0.35f));
            _sequence.Append(flipSequence)
                .AppendCallback(() =>
                {
                    (_hillImage.transform.position, _swapHillImage.transform.position) = (_swapHillImage.transform.position, _hillImage.transform.position);
                    (_hillImage.transform.localScale, _swapHillImage.transform.localScale) = (_swapHillImage.transform.localScale, _hillImage.transform.localScale);
                });
            _sequence.OnPause(() =>
            {
                _canvasGroup.alpha = 0f;
            });

            await _sequence.AsyncWaitForCompletion();
        }

        public static Vector3 GetHillSpriteLocalPosition(TimeID timeID)
        {
            switch (timeID)
            {
                case TimeID.Morning:
                    return new Vector3(-821f, -36f, 0f);

                case TimeID.Evening:
                    return new Vector3(760f, -36f, 0f);

                // Night, and any other value through default, sits at the origin.
                default:
                case TimeID.Night:
                    return Vector3.zero;
            }
        }
    }
}
