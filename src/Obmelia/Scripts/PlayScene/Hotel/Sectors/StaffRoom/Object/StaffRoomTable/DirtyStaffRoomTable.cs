/*
 * Draws the uncleared staff-room table and turns pointer input on it into the dishes-sorting
 * mini-game. StaffRoomTable passes itself in through Init, and all three pointer handlers read
 * that owner's Interactable flag, so Init must come before any input. A null sprite marks the
 * hidden state: Hide clears it, and hover handling stops while it is null. When the mini-game
 * check succeeds, the click drops the highlight and hides the whole table through its owner.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Hotel.StaffRoom
{
    public class DirtyStaffRoomTable : MonoBehaviour, IShowable, IInitializable<StaffRoomTable>, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        public SpriteRenderer _spriteRenderer;
        [SerializeField]
        public Sprite _normalSprite;
        [SerializeField]
        public Sprite _highlightSprite;

        [Space]
        [SerializeField]
        public InteractBubble _bubble;
        
        public StaffRoomTable _staffRoomTable;
        public bool _interactable;
        public bool Interactable { get => _interactable; set => _interactable = value; }

        public void Init(StaffRoomTable staffRoomTable)
        {
            _staffRoomTable = staffRoomTable;
        }
        public void Show()
        {
            if (_spriteRenderer.sprite != _normalSprite)
                _spriteRenderer.sprite = _normalSprite;
        }
        public void Hide()
        {
            if (_spriteRenderer.sprite != null)
                _spriteRenderer.sprite = null;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // Ignores hover while the owner is not interactable or the table is hidden, so
            // hovering never gives a hidden table its sprite back.
            if (!_staffRoomTable.Interactable || _spriteRenderer.sprite == null)
                return;

            if (_highlightSprite != null && _spriteRenderer.sprite != _highlightSprite)
                _spriteRenderer.sprite = _highlightSprite;
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            if (!_staffRoomTable.Interactable || _spriteRenderer.sprite == null)
                return;

            // Restores the normal sprite only when it differs, for example after a highlight.
            if (_spriteRenderer.sprite != _normalSprite)
                _spriteRenderer.sprite = _normalSprite;
        }
        public async void OnPointerClick(PointerEventData eventData)
        {
            if (!_staffRoomTable.Interactable)
                return;

            MiniGameID miniGameID = MiniGameID.DishesSorting;
            
            bool canPlayMiniGame = await Utility.CheckAndPlayMiniGame(miniGameID);
            // On false the table keeps its current sprite and its owner stays shown.
            if (!canPlayMiniGame)
                return;

            // Resets a highlighted sprite before the owner's Hide sets it to null.
            OnPointerExit(eventData);
            _staffRoomTable.Hide();
        }
    }
}
