/*
 * Drives a character's speech bubble. Init picks which child object is visible for a bubble type
 * and, for Toilet and Shower, moves and shrinks the sprite. Show and Hide toggle the GameObject
 * and build a DOTween sequence that moves, scales and fades the sprite; Show plays it forward and
 * Hide plays it backwards. OnEnable and OnDisable create and complete the sequence as the object
 * turns on and off, so Show and Hide each replace whatever sequence was running.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

namespace Obmelia.PlayScene
{
    public partial class CharacterBubble : MonoBehaviour, IInitializable<CharacterBubbleType>
    {
        /// <summary>
        /// Sprite whose transform and alpha the Show and Hide sequences animate, and whose sorting
        /// and placement Init changes.
        /// </summary>
        [SerializeField] public SpriteRenderer _bubbleSpriteRenderer;
        /// <summary>
        /// One object per bubble type; after Init, at most the object for the requested type is
        /// active.
        /// </summary>
        [SerializeField, Space] public SerializedDictionary<CharacterBubbleType, GameObject> _typeObjects;
        /// <summary>
        /// Current tween sequence; each Show or Hide replaces it, and OnDisable completes and kills
        /// it.
        /// </summary>
        public Sequence _sequence;
        
        public void Init(CharacterBubbleType type)
        {
            // Every type object is turned off first, so switching types never leaves two visible.
            _typeObjects.Values.ForEach(
                typeObject => typeObject.SetActive(false)
            );
            // A type with no entry leaves all type objects hidden.
            if (_typeObjects.TryGetValue(type, out var currentTypeObject))
                currentTypeObject.SetActive(true);
            // Only Toilet and Shower change sorting, scale and position; any other type leaves the
            // values from an earlier call in place.
            switch (type)
            {
                case CharacterBubbleType.Toilet:
                    _bubbleSpriteRenderer.sortingOrder = 100;
                    _bubbleSpriteRenderer.transform.localScale = Vector3.one * 0.5f;
                    _bubbleSpriteRenderer.transform.localPosition = new Vector3(0, 1.4f, 0);
                    break;
                // Same as Toilet except the bubble sits lower, 1.1 instead of 1.4 units up.
                case CharacterBubbleType.Shower:
                    _bubbleSpriteRenderer.sortingOrder = 100;
                    _bubbleSpriteRenderer.transform.localScale = Vector3.one * 0.5f;
                    _bubbleSpriteRenderer.transform.localPosition = new Vector3(0, 1.1f, 0);
                    break;
            }
        }

        public void Show()
        {
            // Calling Show while already visible does nothing, so an animation in progress is not
            // restarted.
            if(gameObject.activeSelf) return;
            // Turning the object on runs OnEnable, which creates a sequence that the next lines
            // kill and replace.
            gameObject.SetActive(true);
            
            _sequence?.Kill();
            _sequence = TweenExtension.GetDefaultSequence();

            // Captured so OnComplete can put the sprite back, because the move tween ends 0.7
            // units above where it started.
            var originalLocalPosition = _bubbleSpriteRenderer.transform.localPosition;
            var originalLocalScale = _bubbleSpriteRenderer.transform.localScale;

            // Three tweens of 0.7 s with OutCubic easing run together: Y rises from its start to
            // 0.7 above it, scale starts at 0.7 of the current x scale and grows back (0.5 goes
            // 0.35 to 0.5), and alpha starts at 1 after a 0.3 s delay.
            _sequence.Append(
                _bubbleSpriteRenderer.transform.DOLocalMoveY(
                    originalLocalPosition.y + 0.7f,
                    0.7f
                ).From(
                    originalLocalPosition.y,
                    true
                ).SetEase(
                    Ease.OutCubic
                )
            ).Join(
                _bubbleSpriteRenderer.transform.DOScale(
                    0.7f * originalLocalScale.x,
                    0.7f
                ).From(
                    true, false
                ).SetEase(
                    Ease.OutCubic
                )
            ).Join(
                _bubbleSpriteRenderer.DOFade(
                    1,
                    0.7f
                ).From(
                    false
                ).SetDelay(
                    0.3f
                ).SetEase(
                    Ease.OutCubic
                )
            );
            _sequence.PlayForward();
            // Snaps position and scale back to the captured values once the sequence ends.
            _sequence.OnComplete(() =>
            {
                _bubbleSpriteRenderer.transform.localPosition = originalLocalPosition;
                _bubbleSpriteRenderer.transform.localScale = originalLocalScale;
            });
        }

        public void Hide()
        {
            // Calling Hide while already hidden does nothing.
            if(!gameObject.activeSelf) return;
            // Turning the object off runs OnDisable first, which completes and kills the running
            // sequence before the next line runs.
            gameObject.SetActive(false);
            
            // Kill(true) jumps the sequence to its end before killing it, so its OnComplete
            // restores the sprite it captured.
            _sequence?.Kill(true);
            _sequence = TweenExtension.GetDefaultSequence();

            var originalLocalPosition = _bubbleSpriteRenderer.transform.localPosition;
            var originalLocalScale = _bubbleSpriteRenderer.transform.localScale;

            _sequence.Append(
                _bubbleSpriteRenderer.transform.DOLocalMoveY(
                    originalLocalPosition.y + 0.7f,
                    0.7f
                ).From(
                    originalLocalPosition.y,
                    true
                ).SetEase(
                    Ease.OutCubic
                )
            ).Join(
                _bubbleSpriteRenderer.transform.DOScale(
                    0.7f * originalLocalScale.x,
                    0.7f
                ).From(
                    true, false
                ).SetEase(
                    Ease.OutCubic
                )
            ).Join(
                _bubbleSpriteRenderer.DOFade(
                    1,
                    0.7f
                ).From(
                    false
                ).SetDelay(
                    0.3f
                ).SetEase(
                    Ease.OutCubic
                )
            );
            // Builds the same tweens as Show and plays them backwards instead.
            _sequence.PlayBackwards();
            _sequence.OnComplete(() =>
            {
                _bubbleSpriteRenderer.transform.localPosition = originalLocalPosition;
                _bubbleSpriteRenderer.transform.localScale = originalLocalScale;
            });
        }

        /// <summary>
        /// Gives the component a sequence as soon as it is enabled, so Kill calls have something to
        /// act on.
        /// </summary>
        public void OnEnable()
        {
            _sequence = TweenExtension.GetDefaultSequence();
        }

        /// <summary>
        /// Completes rather than just stops the sequence, so its OnComplete restores position and
        /// scale.
        /// </summary>
        public void OnDisable()
        {
            _sequence?.Kill(true);
        }
    }
}
