/*
 * Plays a star-and-circles loading overlay. Show activates the panel and wraps an endlessly
 * looping rotation sequence in a main sequence, which Hide stops before sliding the background and
 * three stars up to y 1080 at different speeds. Positions are captured just before the slide. They
 * are restored, and the panel is deactivated, only once the slowest star arrives, so a later Show
 * starts from the original layout.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StarLoadingUI : LoadingUIBase
{
    [SerializeField] public GameObject _mainPanel;
    [SerializeField] public RectTransform _bgRectTransform;

    [Space]
    [SerializeField] public RectTransform _circleImage1;
    [SerializeField] public RectTransform[] _otherCircles;

    [Space]
    [SerializeField] public RectTransform _star1;
    [SerializeField] public RectTransform _star2;
    [SerializeField] public RectTransform _star3;

    [Space]
    [SerializeField] public Text _loadingText;

    /// <summary>
    /// Kept so a rebuild can kill the previous rotation loop before starting another.
    /// </summary>
    public Sequence _starRotationSequence;
    public Sequence _mainSequence;

    public override void Init()
    {
        _mainPanel.SetActive(false);
    }

    public override async UniTask Show(float duration)
    {
        _mainPanel.SetActive(true);

        _mainSequence = DOTween.Sequence();

        // The main sequence only wraps the rotation loop; the duration argument is not used here.
        _mainSequence.Join(StarRotationSequence()).SetLoops(-1);

        await _mainSequence.AsyncWaitForCompletion();
    }

    public override async UniTask Hide(float duration)
    {
        if(_mainSequence != null && _mainSequence.IsPlaying()) _mainSequence.Complete();
        _mainSequence?.Kill();

        var originalBGPosition = _bgRectTransform.position;
        var originalStar1Position = _star1.position;
        var originalStar2Position = _star2.position;
        var originalStar3Position = _star3.position;

        var y = 1080f;

        _mainSequence = DOTween.Sequence();

        // The stars travel for 1x, 1.5x and 2x duration. With duration 1 the sequence, and so the
        // panel reset, ends after 2 s, when the third star arrives.
        _mainSequence.Join(_bgRectTransform.DOMoveY(y, duration).SetEase(Ease.Linear))
            .Join(_star1.DOMoveY(y, duration).SetEase(Ease.Linear))
            .Join(_star2.DOMoveY(y, duration * 1.5f).SetEase(Ease.Linear))
            .Join(_star3.DOMoveY(y, duration * 2f).SetEase(Ease.Linear))
            .OnComplete(() =>
            {
                _mainPanel.SetActive(false);

                _bgRectTransform.position = originalBGPosition;
                _star1.position = originalStar1Position;
                _star2.position = originalStar2Position;
                _star3.position = originalStar3Position;
            });

        await _mainSequence.AsyncWaitForCompletion();
    }

    /// <summary>
    /// Builds a 7 s loop on the circles and resets the star rotations each cycle. It reads
    /// _otherCircles[0] to [2], so that array needs at least three entries.
    /// </summary>
    public Sequence StarRotationSequence()
    {
        _starRotationSequence?.Kill();
        _starRotationSequence = DOTween.Sequence();

        // Star angles are captured at build time and written back by both callbacks below.
        var star1OriginalRotation = _star1.eulerAngles;
        var star2OriginalRotation = _star2.eulerAngles;
        var star3OriginalRotation = _star3.eulerAngles;

        // For the first 3.5 s the main circle turns to zero with InOutQuad, while the other three,
        // inserted at time 0, do so with OutQuad.
        _starRotationSequence.Append(_circleImage1.DORotate(Vector3.zero, 3.5f)
                                                .SetEase(Ease.InOutQuad))
                            .Insert(0, _otherCircles[0].DORotate(Vector3.zero, 3.5f)
                                                    .SetEase(Ease.OutQuad))
                            .Insert(0, _otherCircles[1].DORotate(Vector3.zero, 3.5f)
                                                    .SetEase(Ease.OutQuad))
                            .Insert(0, _otherCircles[2].DORotate(Vector3.zero, 3.5f)
                                                    .SetEase(Ease.OutQuad))

                            .AppendCallback(() =>
                            {
                                // This runs at 3.5 s, between the two halves, to reset the stars.
                                // The Join that follows starts the main circle's turn to 1080 from
                                // the same point, and the other circles are inserted at 3.5 s
                                // alongside it, so the loop ends at 7 s.
                                _star1.eulerAngles = star1OriginalRotation;
                                _star2.eulerAngles = star2OriginalRotation;
                                _star3.eulerAngles = star3OriginalRotation;
                            })

                            .Join(_circleImage1.DORotate(new Vector3(0, 0, 1080), 3.5f)
                                            .SetEase(Ease.InSine))
                            .Insert(3.5f, _otherCircles[0].DORotate(new Vector3(0, 0, 1080), 3.5f)
                                                        .SetEase(Ease.InSine))
                            .Insert(3.5f, _otherCircles[1].DORotate(new Vector3(0, 0, 1080), 3.5f)
                                                        .SetEase(Ease.InSine))
                            .Insert(3.5f, _otherCircles[2].DORotate(new Vector3(0, 0, 1080), 3.5f)
                                                        .SetEase(Ease.InSine))
                            .SetLoops(-1)
                            .SetEase(Ease.Linear)
                            .OnStepComplete(() =>
                            {
                                // OnStepComplete fires at the end of every 7 s loop, so the stars
                                // are reset twice per cycle, at 3.5 s and at 7 s.
                                _star1.eulerAngles = star1OriginalRotation;
                                _star2.eulerAngles = star2OriginalRotation;
                                _star3.eulerAngles = star3OriginalRotation;
                            });

        return _starRotationSequence;
    }
}
