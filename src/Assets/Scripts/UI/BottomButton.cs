/*
 * Animates one bottom-bar button: hover grows its frame, icon and label, exit shrinks them back,
 * and disabling snaps them back at once. Init records the resting sizes every animation returns
 * to, and the shared _sequence is killed before each new one so enter and exit tweens never
 * overlap.
 */
using DG.Tweening;
using Obmelia.PlayScene;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.CommonUI
{
    public class BottomButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] public RectTransform _rectTransform;
        [SerializeField] public Transform _iconTransform;
        [SerializeField] public RectTransform _textRectTransform;

        [Space]
        [SerializeField] public Button Button;
        [SerializeField] public Text Text;
        [SerializeField] public Image _badge;

        public Sequence _sequence;

        /// <summary>
        /// Guard so the resting sizes are captured once; a second Init while enlarged would record
        /// the hover size as the rest size.
        /// </summary>
        public bool _isInit = false;

        public Vector2 _originalSize;
        public Vector2 _originalTextSize;

        public void Init()
        {
            if (_isInit)
                return;

            _isInit = true;

            _originalSize = _rectTransform.sizeDelta;
            _originalTextSize = _textRectTransform.sizeDelta;
        }
        
        public void SetBadge(bool isActive)
        {
            _badge.enabled = isActive;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Non-interactable buttons ignore hover, so one made non-interactable while enlarged
            // stays enlarged until it is disabled or exited while interactable.
            if (!Button.interactable)
                return;

            _sequence?.Kill();
            _sequence = DOTween.Sequence();

            // Grows by 8 on each axis, for example from 120x40 to 128x48; the label widens by 20,
            // but its height is set to 20 outright.
            _sequence.Join(_rectTransform.DOSizeDelta(new Vector2(_originalSize.x + 8, _originalSize.y + 8), 0.25f)
                .SetEase(Ease.OutCubic));
            _sequence.Join(_iconTransform.DOScale(1.1f, 0.25f)
                .SetEase(Ease.OutCubic));
            _sequence.Join(_textRectTransform.DOSizeDelta(new Vector2(_originalTextSize.x + 20, 20), 0.25f)
                .SetEase(Ease.OutCubic));
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (!Button.interactable)
                return;
                
            _sequence?.Kill();
            _sequence = DOTween.Sequence();

            _sequence.Join(_rectTransform.DOSizeDelta(_originalSize, 0.25f)
                .SetEase(Ease.OutCubic));
            _sequence.Join(_iconTransform.DOScale(1f, 0.25f)
                .SetEase(Ease.OutCubic));
            _sequence.Join(_textRectTransform.DOSizeDelta(_originalTextSize, 0.25f)
                .SetEase(Ease.OutCubic));
        }

        /// <summary>
        /// Needs Init to have run, since before that the stored sizes are zero.
        /// </summary>
        public void OnDisable()
        {
            _sequence?.Kill();

            _rectTransform.sizeDelta = _originalSize;
            _iconTransform.localScale = Vector3.one;
            _textRectTransform.sizeDelta = _originalTextSize;
        }
    }
}
