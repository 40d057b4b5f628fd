/*
 * Spot object that reacts to the pointer only while Interactable is true. Hovering shows a bubble
 * and swaps in the highlight sprite, leaving restores the normal sprite, and clicking starts the
 * current seal gacha content.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.ConvenienceStore.MainSector
{
    public class ConvenienceStoreSealBread : SpotObject, IInitializable, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public GameObject _bubble;

        [SerializeField]
        public SpriteRenderer _spriteRenderer;

        [SerializeField]
        public Sprite _normalSprite;

        [SerializeField]
        public Sprite _highlightSprite;

        /// <summary>
        /// Starts false, so the object ignores the pointer until Interactable is set to true.
        /// </summary>
        public bool _interactable;

        public override bool Interactable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _interactable;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _interactable = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init()
        {
            _bubble.SetActive(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (Interactable == false)
            {
                return;
            }

            _bubble.SetActive(true);
            // The highlight sprite replaces the normal one only during hover; pointer exit puts
            // _normalSprite back.
            _spriteRenderer.sprite = _highlightSprite;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerExit(PointerEventData eventData)
        {
            if (Interactable == false)
            {
                return;
            }

            _bubble.SetActive(false);
            _spriteRenderer.sprite = _normalSprite;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerClick(PointerEventData eventData)
        {
            if (Interactable == false)
            {
                return;
            }

            // When there is no current SealGacha, the null-conditional call does nothing.
            Content.SealGacha.Current?.PlayContent();
        }
    }
}
