/*
 * Animates the three stars of the minigame guide while it is shown. OnEnable builds a sequence
 * that scales each star to twice its size with staggered delays of 0, 0.125 and 0.25 s, then spins
 * the stars back and forth indefinitely; OnDisable kills it. The stars' first scales are cached,
 * so every re-enable restarts from the same sizes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene
{
    // 화분 - 미니 게임 설명서 용 UI
    public class MiniGameGuideUI : MonoBehaviour
    {
        [SerializeField]
        public Image _star1;
        [SerializeField]
        public Image _star2;
        [SerializeField]
        public Image _star3;

        public Sequence _sequence;

        /// <summary>
        /// Cached on the first CreateUpAndDownSequence call; without it, disabling after the stars
        /// reached 2x would make the next enable scale them to 4x.
        /// </summary>
        private Vector3[] _originalLocalScales;


        #region MonoBehaviour
        public void OnEnable()
        {
            _sequence = CreateUpAndDownSequence();
        }

        public void OnDisable()
        {
            if (_sequence != null)
            {
                _sequence.Kill();
                _sequence = null;
            }
        }
        #endregion

        #region Methods
        public Sequence CreateUpAndDownSequence()
        {
            if (_originalLocalScales == null)
            {
                _originalLocalScales = new[] { _star1.transform.localScale, _star2.transform.localScale, _star3.transform.localScale };
            }
            var originalStar1LocalScale = _originalLocalScales[0];
            var originalStar2LocalScale = _originalLocalScales[1];
            var originalStar3LocalScale = _originalLocalScales[2];
            // Scales are reset before the tweens are built, since a kill leaves the stars at
            // whatever size they had reached.
            _star1.transform.localScale = originalStar1LocalScale;
            _star2.transform.localScale = originalStar2LocalScale;
            _star3.transform.localScale = originalStar3LocalScale;

            var originalStar1Rotation = _star1.transform.localEulerAngles;
            var originalStar2Rotation = _star2.transform.localEulerAngles;
            var originalStar3Rotation = _star3.transform.localEulerAngles;

            var sequence = DOTween.Sequence();

            sequence.Join(_star1.transform.DOScale(originalStar1LocalScale * 2f, 0.25f).SetEase(Ease.OutCirc));

            sequence.Join(_star2.transform.DOScale(originalStar2LocalScale * 2f, 0.25f).SetDelay(0.125f).SetEase(Ease.OutCirc));

            sequence.Join(_star3.transform.DOScale(originalStar3LocalScale * 2f, 0.25f).SetDelay(0.25f).SetEase(Ease.OutCirc));

            // Loops of -1 repeat forever as a yoyo, so star 1 turns 360 degrees over 0.5 s and
            // back again until the sequence is killed.
            sequence.Join(_star1.transform.DORotate(originalStar1Rotation + new Vector3(0, 0, 360f), 0.5f, RotateMode.FastBeyond360).SetDelay(0f).SetLoops(-1, LoopType.Yoyo));

            // Stars 2 and 3 start from star 1's rotation plus 360 and turn to their own, delayed
            // 0.25 and 0.5 s.
            sequence.Join(_star2.transform.DORotate(originalStar2Rotation + new Vector3(0, 0, 360f), 0.5f).From(originalStar1Rotation + new Vector3(0, 0, 360f)).SetDelay(0.25f).SetLoops(-1, LoopType.Yoyo));

            sequence.Join(_star3.transform.DORotate(originalStar3Rotation + new Vector3(0, 0, 360f), 0.5f).From(originalStar1Rotation + new Vector3(0, 0, 360f)).SetDelay(0.5f).SetLoops(-1, LoopType.Yoyo));

            return sequence;
        } 
        #endregion
    }
}
