using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.CleanCarrier
{
    public class SuitcaseSlot : MonoBehaviour
    {
        [SerializeField] public Image _slotImage;
        [SerializeField] public Transform _attachPoint;
        [SerializeField] public Collider2D _collider2D;

        /// <summary>
        /// StartDrag sets this back to NONE for slots still in AttachableSlots.
        /// </summary>
        public SuitcaseID _attachSuitcaseID;

        public Transform AttachPoint => _attachPoint;
        public SuitcaseID AttachSuitcaseID => _attachSuitcaseID;

        public void SetAttatchSuitcase(SuitcaseID suitcaseID)
        {
            _attachSuitcaseID = suitcaseID;
        }

        public void SetSlotColor(Color color)
        {
            _slotImage.color = color;
        }
    }
}
