/*
 * A fox statue spot object that shows a highlight sprite while the pointer is over it and the
 * normal sprite when the pointer leaves, with both sprites picked for the current game time.
 */
using System.Linq;
using Events.Click;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Shrine.MainSector
{
    public class ShrineFoxStatue : SpotObject, IInitializable, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public SpriteRenderer _spriteRenderer;
        [SerializeField]
        public SerializedDictionary<TimeID, Sprite> _normalSprites;
        [SerializeField]
        public SerializedDictionary<TimeID, Sprite> _highlightSprites;

        /// <summary>
        /// Searches linearly for the current time; when no entry matches, FirstOrDefault yields a
        /// default pair, so the renderer gets a null sprite.
        /// </summary>
        private Sprite NormalSprite
            => _normalSprites.FirstOrDefault(time
                => time.Key == Metadata.GameData.CurrentTime).Value;
        private Sprite HighlightSprite
            => _highlightSprites.FirstOrDefault(time
                => time.Key == Metadata.GameData.CurrentTime).Value;

        public void Init()
        {
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            _spriteRenderer.sprite = HighlightSprite;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            _spriteRenderer.sprite = NormalSprite;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
        }
    }
}
