/*
 * Animates a UI element when the pointer enters or leaves it. On enter it scales, offsets and
 * rotates toward configured targets; on exit it tweens back. Init records the starting scale,
 * anchored position and rotation the first time it runs. OnDisable snaps back to those values.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using Rect = UnityEngine.Rect;

namespace Obmelia
{
    [RequireComponent(typeof(RectTransform))]
    public class ZoomableUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] public RectTransform _rectTransform;
        
        [Space]
        
        [SerializeField] public bool _repeatable;
        [SerializeField] public Vector2 _deltaPos;
        [SerializeField] public Vector3 _rotateAngle;
        [SerializeField] public float _scale;
        [SerializeField] public float _duration;
        public bool isInit;

        public Sequence _sequence;
        
        public Vector3 _originalRotation;
        public Vector3 _originalScale;
        public Vector2 _originalPos;

        public void Init()
        {
            // Originals are captured only once, so a later zoom can't record an already zoomed
            // state. With _scale 0 and no offset, nothing is captured and isInit stays false.
            if(isInit) return;
            if (_scale == 0 && _deltaPos == Vector2.zero) return;
            
            _originalScale = _rectTransform.localScale;
            _originalPos = _rectTransform.anchoredPosition;
            _originalRotation = _rectTransform.rotation.eulerAngles;
            
            isInit = true;
        }
        
        public void OnPointerEnter(PointerEventData eventData)
        {
            ZoomIn();
        }

        public virtual void ZoomIn()
        {
            Init();
            
            // The three tweens are started from this sequence's callback, so they are separate
            // tweens from the sequence itself.
            _sequence?.Kill();

            var originalPos = _originalPos;

            _sequence = DOTween.Sequence();

            _sequence.AppendCallback(() =>
            {
                // Scale is absolute, not relative: _scale 1.2 targets (1.2, 1.2, 1.2) whatever the
                // starting scale. Position targets the recorded original plus _deltaPos.
                _rectTransform.DOScale(Vector3.one * _scale, _duration);
                _rectTransform.DOAnchorPos((Vector2)originalPos + _deltaPos, _duration);
                _rectTransform.DORotate(_rotateAngle, _duration); 
            });

            _sequence.SetUpdate(true);
            _sequence.Play();
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            ZoomOut();
        }

        public virtual void ZoomOut()
        {
            _sequence?.Kill();

            var originalPos = _originalPos;
            
            _sequence = DOTween.Sequence();

            _sequence.AppendCallback(() =>
            {
                // Scale returns to exactly one, while position and rotation return to the recorded
                // originals.
                _rectTransform.DOScale(Vector3.one, _duration);
                _rectTransform.DOAnchorPos(originalPos, _duration);
                _rectTransform.DORotate(_originalRotation, _duration);
            });

            _sequence.SetUpdate(true);
            _sequence.Play();
        }

        public void OnDisable()
        {
            // Without a capture there is nothing to restore.
            if(!isInit) return;
            
            // Snaps back instantly, so a disabled element doesn't reappear zoomed.
            _rectTransform.localScale = _originalScale;
            _rectTransform.anchoredPosition = _originalPos;
            _rectTransform.rotation = Quaternion.Euler(_originalRotation);
            
            _sequence?.Kill();
                        
        }
    }
}
