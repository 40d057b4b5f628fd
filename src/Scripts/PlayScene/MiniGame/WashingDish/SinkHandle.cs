/*
 * Makes the sink handle image interactive. Hovering swaps in the highlight sprite, and a press
 * toggles the owning WashingDish's water through TurnOnHandle or TurnOffHandle. A press relies on
 * Init having set _washingDish, which WashingDish.Ready does.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.WashingDish
{
    public class SinkHandle : MonoBehaviour, IInitializable<WashingDish>, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] public Image _image;
        [SerializeField] public Sprite _normalImage;
        [SerializeField] public Sprite _highlightImage;
        [SerializeField] public GameObject _interactPoint;
        
        
        public WashingDish _washingDish;
        
        public void Init(WashingDish washingDish)
        {
            _washingDish = washingDish;
        }

        public void SetHandle(bool isTurnOn)
        {
            if (isTurnOn)
                _washingDish.TurnOnHandle();
            else 
                _washingDish.TurnOffHandle();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (_washingDish._waterSlider.gameObject.activeInHierarchy)
                return;
            
            // The rocking tween is stopped before toggling. That way it is no longer turning the
            // image when TurnOnHandle samples the handle's angles or TurnOffHandle restores them.
            _washingDish._handleSequence.Kill();
            SetHandle(_washingDish._isTurnOn == false);    
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _image.sprite = _highlightImage;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _image.sprite = _normalImage;
        }
    }
}
