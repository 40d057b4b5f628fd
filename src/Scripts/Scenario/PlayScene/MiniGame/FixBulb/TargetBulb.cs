/*
 * Represents one placement slot in the bulb game, identified by the index FixBulb gives it and the
 * BulbID it expects. Hovering with a matching dragged bulb shows a silhouette hint. Pressing while
 * a bulb is held records the placement in FixBulb.SetBulbs, shows the slot's bulb image and hides
 * the dragged piece.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Video;
using UnityEngine.UI;
using DG.Tweening;
using Obmelia.MasterData;
using Obmelia.Sound;

namespace Obmelia.PlayScene.MiniGame.FixBulb
{
    /// <summary>
    /// 設置先はこっち.上書きする
    /// </summary>
    public class TargetBulb : MonoBehaviour, IInitializable<FixBulb,int>, IInitializable<BulbID>, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
    {
        [SerializeField] public Image _image = default;
        [SerializeField] public Image _silhouetteImage = default;

        public FixBulb _fixBulb;
        public int _id;
        public BulbID _bulbID;

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }
        public BulbID BulbID
        {
            get { return _bulbID; }
            set { _bulbID = value; }
        }
        public Image Image => _image;
        /// <summary>
        /// A slot counts as empty while its bulb Image component is disabled;
        /// SetActiveBulbImage(true) on placement makes it non-empty.
        /// </summary>
        public bool IsEmpty => !_image.enabled;
        /// <summary>
        /// Called by FixBulb.Init with the slot index 0 to 3; the expected BulbID is set separately
        /// by the other Init.
        /// </summary>
        public void Init(FixBulb fixBulb, int id)
        {
            _fixBulb = fixBulb;
            _id = id;
        }

        public void Init(BulbID bulbID)
        {
            _bulbID = bulbID;
        }

        public void SetActiveBulbImage(bool isActive)
        {
            _image.enabled = isActive;
        }

        public void SetActiveBulbSilhouetteImage(bool isActive)
        {
            _silhouetteImage.enabled = isActive;
            
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (_fixBulb._draggingBulb == null) 
                return;
            // The silhouette appears only for the bulb type this slot expects; for example, a
            // dragged SmallBulb3 over a BigBulb1 slot shows nothing.
            if (_fixBulb._draggingBulb.BulbID != BulbID)
                return;
            
            SetActiveBulbSilhouetteImage(true);
        }
        
        public void OnPointerExit(PointerEventData eventData)
        {
            // Hides the silhouette on every exit, so it never outlives the hover.
            SetActiveBulbSilhouetteImage(false);
        }
        
        public void OnPointerDown(PointerEventData eventData)
        {
            var draggingBulb = _fixBulb._draggingBulb;
            // Nothing is placed when no bulb is held or when the held item is the Handle.
            if (draggingBulb == null || draggingBulb.BulbID == BulbID.Handle)
            {
                return;
            }
            // Overwrites any earlier entry for this slot; FixBulb.Refresh later reads this entry
            // to undo the placement.
            _fixBulb.SetBulbs[_id] = draggingBulb.BulbID;
            SetActiveBulbSilhouetteImage(false);
            SetActiveBulbImage(true);
            // Hiding the piece takes it out of play until Refresh reactivates it.
            draggingBulb.gameObject.SetActive(false);
            SoundLibrary.Instance.PostEvent(_fixBulb._assembleAudioClip);
        }
    }
}
