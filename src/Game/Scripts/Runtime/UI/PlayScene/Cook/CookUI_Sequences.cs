/*
 * Builds the DOTween sequences that Cook nests into its larger pot animations: cover opening,
 * cover return, cover shake, fire fade, pot show and a pixie dust pause. Most of them put the
 * animated transform back to a stored pose in OnComplete, so each run ends in the same layout.
 * Stored poses are the values passed in or read when the method is called, which is when Cook
 * builds its parent sequence, not when the nested part starts playing.
 */
using DG.Tweening;
using UnityEngine;

#nullable disable

namespace Obmelia.PlayScene
{
    public partial class CookUI
    {
        private Sequence MakeCoverOpenSequence(
            Vector2 originalCoverAnchoredPosition,
            Vector3 originalCoverLocalEulerAngles)
        {
            var sequence = DOTween.Sequence()
                .OnComplete(() =>
                {
                    _coverImage.rectTransform.anchoredPosition = originalCoverAnchoredPosition;
                    _coverImage.rectTransform.localEulerAngles = originalCoverLocalEulerAngles;
                });
            // Moves the cover 200 units left of where it is and rotates it to 80 degrees, both
            // over 0.8 s with an elastic ease. OnComplete then snaps it back to the given pose.
            sequence.Append(_coverImage.rectTransform
                .DOAnchorPos(new Vector2(
                    -200f,
                    0f),
                    0.8f)
                .SetRelative(true)
                .SetEase(Ease.InOutElastic));
            sequence.Join(_coverImage.rectTransform
                .DOLocalRotate(new Vector3(0f, 0f, 80f), 0.8f)
                .SetEase(Ease.InOutElastic));

            return sequence;
        }

        private Sequence MakeCoverDownSequence(
            Vector2 originalCoverAnchoredPosition)
        {
            // Animates only the position back to the given point; the rotation is left as it is.
            var sequence = DOTween.Sequence()
                .Append(_coverImage.rectTransform
                    .DOAnchorPos(originalCoverAnchoredPosition, 0.8f)
                    .SetEase(Ease.InOutElastic));
            return sequence;
        }

        private Sequence MakeShakeCoverSequence(
            int shakeCount,
            float power)
        {
            var originalAnchoredPosition = _coverImage.rectTransform.anchoredPosition;
            var originalLocalEulerAngles = _coverImage.rectTransform.localEulerAngles;
            // The position shake fades out over its 1 s while the rotation shake keeps full
            // strength. power and shakeCount drive both: Cook passes count 10 and power 30 on
            // failure, and count 6 and power 5 on success.
            var sequence = DOTween.Sequence()
                .Append(_coverImage.rectTransform
                    .DOShakeAnchorPos(1f, power, shakeCount, fadeOut: true)
                    .SetEase(Ease.OutQuad))
                .Join(_coverImage.rectTransform
                    .DOShakeRotation(1f, power, shakeCount, fadeOut: false, randomnessMode: ShakeRandomnessMode.Full)
                    .SetEase(Ease.OutQuad))
                .OnComplete(() =>
                {
                    _coverImage.rectTransform.anchoredPosition = originalAnchoredPosition;
                    _coverImage.rectTransform.localEulerAngles = originalLocalEulerAngles;
                });
            return sequence;
        }

        private Sequence MakeFireDownSequence()
        {
            var originalFireAnchoredPosition = _fireImage.rectTransform.anchoredPosition;
            // Lifts the fire 20 units and makes it opaque white at time 0, then drops it 20 units
            // while fading to transparent over 0.4 s, so it ends where it began. OnComplete
            // restores the position read at build time.
            var sequence = DOTween.Sequence()
                .InsertCallback(0f, () => _fireImage.rectTransform.anchoredPosition += new Vector2(0f, 20f))
                .InsertCallback(0f, () => _fireImage.color = Color.white)
                .Join(_fireImage.rectTransform
                    .DOAnchorPos(new Vector2(0.0f, -20f),
                        0.4f)
                    .SetRelative(true)
                    .SetEase(Ease.OutCubic))
                .Join(_fireImage
                    .DOFade(0f, 0.4f))
                .OnComplete(() => _fireImage.rectTransform.anchoredPosition = originalFireAnchoredPosition);
            return sequence;
        }

        private Sequence MakePotShowSequence(
            Vector2 originalPotAnchoredPosition)
        {
            var sequence = DOTween.Sequence()
                .OnComplete(() => _potRectTransform.anchoredPosition = originalPotAnchoredPosition);
            // Targets the absolute point (500, 300) rather than an offset, then snaps back to the
            // given position on completion.
            sequence.Append(_potRectTransform.DOAnchorPos(new Vector2(500f, 300f), 0.8f)
                .SetEase(Ease.OutQuint));
            return sequence;
        }

        private Sequence MakePixieDustSequence()
        {
            // Only a 0.5 s pause, which adds time to the success sequence.
            var sequence = DOTween.Sequence()
                .AppendInterval(0.5f);

            return sequence;
        }
    }
}
