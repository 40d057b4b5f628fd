/*
 * A speech bubble that shows one child object per bubble type and bobs once each time it is
 * enabled. Init activates only the object for the given type. Enabling starts a sequence that
 * moves the image up to y 15 and back over 2 seconds each way, waits 2 more seconds, restores
 * position and scale, then deactivates the bubble. Disabling kills the sequence.
 */
using Cysharp.Threading.Tasks;
using Obmelia.Settings;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Obmelia.PlayScene
{
    public class HeroineEventBubble : MonoBehaviour, IInitializable<CharacterBubbleType>
    {
        [SerializeField] public Image _image;

        [SerializeField] public SerializedDictionary<CharacterBubbleType, GameObject> _typeObjects;

        private Sequence _sequence;

        public void Init(CharacterBubbleType type)
        {
            // Every type object is hidden first, so only the requested one stays visible.
            _typeObjects.Values.ToList().ForEach(typeObject => typeObject.SetActive(false));
            _typeObjects[type].SetActive(true);
        }

        public void OnEnable()
        {
            _sequence = CreateFloatSequence();
        }

        public void OnDisable()
        {
            _sequence?.Kill();
        }

        public Sequence CreateFloatSequence()
        {
            const float A = 15f;
            const float t = 2f;

            // Y is fixed at 0, so the image is reset to local y 0 whatever its height was when the
            // sequence was built.
            var originalPosition = new Vector2(_image.transform.localPosition.x, 0);
            var originalLocalScale = _image.transform.localScale;
            return DOTween.Sequence()
                .Append(_image.transform.DOLocalMoveY(A, t).SetEase(Ease.InOutSine))
                .Append(_image.transform.DOLocalMoveY(originalPosition.y, t).SetEase(Ease.InOutSine))
                .AppendInterval(2)
                .AppendCallback(() =>
                {
                    _image.transform.localPosition = originalPosition;
                    _image.transform.localScale = originalLocalScale;
                    // Deactivating calls OnDisable, which kills this sequence; the next enable
                    // builds a fresh one.
                    this.gameObject.SetActive(false);
                })
                .SetLink(this.gameObject);
        }
    }
}
