/*
 * Acts as one cell of the swap puzzle. It shows the sprite for its current image, swaps in the
 * puzzle's glow material while the pointer hovers, and passes clicks to AssemblePuzzle, which
 * decides whether to select, swap or unselect. Its target ID stays fixed after Init, and only the
 * displayed image moves between slots.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.AssemblePuzzle
{
    public class PuzzleSlot : MonoBehaviour, IInitializable<AssemblePuzzle, SlotImageID>, IInitializable<SlotImageID>,
        IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField] public Image _image;
        [Space][SerializeField] public Color _normalColor;
        [SerializeField] public Color _selectColor;

        public AssemblePuzzle _assemblePuzzle;
        public SlotImageID _id;
        /// <summary>
        /// _id is the image this slot must end up showing, and _currentImage is the one it shows
        /// now.
        /// </summary>
        public SlotImageID _currentImage; 
        
        public SlotImageID ID
        {
            get => _id;
            set
            {
                _id = value;
            }
        }

        public SlotImageID CurrentImage
        {
            get => _currentImage;
            set
            {
                _currentImage = value;
                // The sprite lookup goes through _assemblePuzzle, so this setter needs the puzzle
                // reference assigned first.
                _image.sprite = _assemblePuzzle.GetSlotSprite(_currentImage);

                // The solution is re-checked only while the mini game is active, so assignments
                // made during setup skip it.
                if (_assemblePuzzle.IsActiveMiniGame)
                {
                    _assemblePuzzle.Refresh();
                }
            }
        }

        public void Init(AssemblePuzzle assemblePuzzle, SlotImageID id)
        {
            // The reference is assigned before CurrentImage, whose setter needs it.
            _assemblePuzzle = assemblePuzzle;
            ID = id;
            CurrentImage = ID;
        }

        public void Init(SlotImageID slotImageID)
        {
            // Only the displayed image changes here; the target ID stays as set by the other Init.
            CurrentImage = slotImageID;
        }

        public void SetHighlight(bool isActive)
        {
            if (isActive)
            {
                _image.material = _assemblePuzzle._glowMaterial;
            }
            else
            {
                // A null material makes the Image fall back to its default material.
                _image.material = null;
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            SetHighlight(true);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            SetHighlight(false);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The first click selects this slot, a click on a different slot swaps it with the
            // selected one, and a second click on the selected slot cancels the selection.
            if (_assemblePuzzle._toSwapSlot is null)
            {
                _assemblePuzzle.SelectToSwapSlot(this);
            }
            else if (_assemblePuzzle._toSwapSlot != this)
            {
                _assemblePuzzle.Swap(this);
            }
            else
            {
                _assemblePuzzle.UnselectSwapSlot();
            }
        }
    }
}
