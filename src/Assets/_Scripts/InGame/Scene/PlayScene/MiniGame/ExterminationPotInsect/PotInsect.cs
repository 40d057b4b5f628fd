/*
 * Animates a pot insect that pops up and then disappears, and forwards pointer input to its owner.
 * Show resets the scale and plays a randomized grow, settle and wobble sequence. When that
 * sequence finishes, it plays a hide sequence and deactivates the object. Hovering plays the
 * owner's kill sound, leaving plays its cancel sound, and pressing calls KillPotInsect. Disabling
 * the object kills the show sequence, and since a kill does not fire OnComplete, the hide step
 * never starts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.ExterminationPotInsect
{
    public partial class PotInsect : MonoBehaviour, IInitializable<ExterminationPotInsect>, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
    {
        [SerializeField] public Image _image;
        [SerializeField] public RectTransform _rectTransform;

        public Sequence _showSequence;

        public ExterminationPotInsect _exterminationPotInsect;

        /// <summary>
        /// True only while the show sequence exists, is alive in DOTween and is playing.
        /// </summary>
        public bool IsShow => _showSequence != null && _showSequence.IsActive() && _showSequence.IsPlaying();

        public void Init(ExterminationPotInsect exterminationPotInsect)
        {
            _exterminationPotInsect = exterminationPotInsect;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            Managers.Audio.PlaySfx(_exterminationPotInsect._killSfx);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Managers.Audio.PlaySfx(_exterminationPotInsect._cancelSfx);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _exterminationPotInsect.KillPotInsect(this);
        }

        public void Show(float duration)
        {
            // Resetting the scale matters because GetShowSequence treats the current scale as the
            // original. Without it, repeated shows would keep doubling the size.
            _rectTransform.localScale = Vector3.one;

            _showSequence = GetShowSequence(duration);

            _showSequence.OnComplete(() =>
            {
                GetHideSequence(duration).Play().OnComplete(() =>
                {
                    gameObject.SetActive(false);
                });
            }).Play();
        }

        public void OnDisable()
        {
            _showSequence?.Kill();
        }

        public Sequence GetShowSequence(float duration)
        {
            float showDuration = duration * 0.8f;
            // For a duration of 2, showDuration is 1.6, so the animation length is a random float
            // from 0.8 to 1.6.
            float randDuration = Random.Range(showDuration / 2f, showDuration);
            
            // The current scale and anchored position are the resting state the tweens work from.
            Vector3 originalScale = _rectTransform.localScale;
            Vector2 originalAnchoredPosition = _rectTransform.anchoredPosition;

            Sequence sequence = DOTween.Sequence();

            // Scale doubles from the original with an InBack ease, and the position returns from a
            // random offset of up to 50 on each axis. The z-rotation swings to a random angle of
            // up to 75 degrees in yoyo legs of one tenth of the length. For a length of 1.0, that
            // is 10 legs of 0.1 s, which ends back at the starting angle.
            sequence
                .Join(_rectTransform.DOScale(originalScale * 2, randDuration).From(originalScale).SetEase(Ease.InBack))
                .Join(_rectTransform.DOAnchorPos(originalAnchoredPosition, randDuration).From(originalAnchoredPosition + new Vector2(Random.Range(-50f, 50f), Random.Range(-50f, 50f))).SetEase(Ease.InBack))
                .Join(_rectTransform.DORotate(new Vector3(0, 0, Random.Range(-75f, 75f)), randDuration / 10f).SetEase(Ease.Linear).SetLoops((int)(randDuration * 10), LoopType.Yoyo));
            
            return sequence;
        }

        /// <summary>
        /// Fades the image to transparent over 0.2 s and deactivates the object when the fade
        /// finishes.
        /// </summary>
        public void GetHideSequence()
        {
            _image.DOFade(0f, 0.2f).SetEase(Ease.OutQuad).Play().OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        }
    }
}
