/*
 * A piece of trash in the bed-cleaning game that stores its owning CleanBed and its TrashID.
 * Pressing it calls CleanBed.StartTrash. The enter and exit handlers return early during a drag
 * and otherwise take no action.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.CleanBed
{
    public partial class BedTrash : MonoBehaviour, IInitializable<CleanBed>, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
    {
        [SerializeField] public Image _image;

        public CleanBed _cleanBed;
        public TrashID _trashID;

        public void Init(CleanBed cleanTable)
        {
            _cleanBed = cleanTable;
        }

        /// <summary>
        /// Sets only the identifier; Init(CleanBed) must also run before a press, since
        /// OnPointerDown dereferences _cleanBed.
        /// </summary>
        public void Init(TrashID trashID)
        {
            _trashID = trashID;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_cleanBed._draggingTrash != null) return;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (_cleanBed._draggingTrash != null) return;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // The trash hands itself over, so CleanBed records this exact instance as the one
            // being dragged.
            _cleanBed.StartTrash(this);
        }

        public void OnDisable()
        {
            
        }
    }
}
