/*
 * Handles pointer input on the air injector and mirrors the handle state visually for FillTubeAir.
 * Pressing starts the turn-on animation, and hovering highlights the injector while the game is
 * active. Leaving restores the look that matches FillTubeAir._isTurnOn through SetHandle, which
 * FillTubeAir also calls when its rotations complete.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.FillTubeAir
{
    public partial class TubeAirInjector : MonoBehaviour, IInitializable<FillTubeAir>, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] public Image _image = default;
        [SerializeField] public Sprite _normalImage = default;
        [SerializeField] public Sprite _highlightImage = default;
        [SerializeField] public GameObject _interactPoint;

        public FillTubeAir _fillTubeAir;
        public void Init(FillTubeAir fillTubeAir)
        {
            _fillTubeAir = fillTubeAir;
        }
        
        public void SetHandle(bool isTurnOn)
        {
            // Pressed shows the highlight sprite, pauses the tube animation by disabling its
            // animator and hides the interaction point; released reverses all three.
            if (isTurnOn)
            {
                _image.sprite = _highlightImage;
                _fillTubeAir._tubeAnimator.enabled = false;
                _interactPoint.SetActive(false);
            }
            else
            {
                _image.sprite = _normalImage;
                _fillTubeAir._tubeAnimator.enabled = true;
                _interactPoint.SetActive(true);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Calls TurnOnHandle on every press, whether or not the game is active.
            _fillTubeAir.TurnOnHandle();
        }
        
        public void OnPointerEnter(PointerEventData eventData)
        {
            if(!_fillTubeAir._isActive)
                return;
            
            _image.sprite = _highlightImage;
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            if(!_fillTubeAir._isActive)
                return;
            // Reapplies the full pressed or released state, not only the sprite, so the hover
            // highlight is replaced by the correct look.
            SetHandle(_fillTubeAir._isTurnOn);
        }
    }
}
