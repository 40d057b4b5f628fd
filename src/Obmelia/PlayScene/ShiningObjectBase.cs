/*
 * Base for shining objects placed in a spot's sectors, holding the spot, sector and object IDs
 * that identify them. Init stores that data and enables the sprite, without binding to the play
 * scene. Show activates the object only inside its own spot and current sector. A click is passed
 * to ShiningObjectHandler only while its data collection exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene
{
    /// <summary>
    /// 빛나는 오브젝트 기본 클래스입니다.
    /// </summary>
    public abstract partial class ShiningObjectBase : SpotObject, 
        IShiningObject, IInitializable<ShiningObjectData>
        , IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        #region Properties

        public ShiningObjectData _shiningObjectData; 

        public ShiningObjectData Data
        {
            get => _shiningObjectData;
            set => _shiningObjectData = value;
        }

        /// <summary>
        /// The spot ID builds this key from the sector and shining-object IDs, so two objects with
        /// equal data share a name.
        /// </summary>
        public string Name => _shiningObjectData.SpotID.CreateShiningObjectKey(_shiningObjectData.SectorID, _shiningObjectData.ShiningObjectID);
        
        #endregion // Properties
        
        #region Methods

        #region Initialize

        /// <inheritdoc cref="IInitializable{T}.Init"/>
        public void Init(ShiningObjectData data)
        {
            _shiningObjectData = data;
            
            // Re-enables the SpriteRenderer on every Init, so a component of that type must be on
            // the same GameObject.
            GetComponent<SpriteRenderer>().enabled = true;
        }
        
        #endregion // Initialize

        #region IShowable


        /// <inheritdoc cref="IShowable.Show"/>
        public override void Show()
        {
            // Both checks read the current spot and its current sector, so these must be set
            // before Show is called.
            if (_shiningObjectData.SpotID != TridentIns.Instance.EntrustCore.CurrentSpot.SpotID)
                return;
            
            var curSectorID = TridentIns.Instance.EntrustCore.CurrentSpot.CurrentSector.SectorID;
            if (_shiningObjectData.SectorID != curSectorID)
                return;

            base.Show();
        }
        
        #endregion // IShowable

        #region IPointerEnterHandler

        /// <summary>
        /// 포인터가 진입했을 때 호출됩니다.
        /// </summary>
        /// <param name="eventData">포인터 이벤트 데이터입니다.</param>
        public void OnPointerEnter(PointerEventData eventData)
        {
            Debug.Log("OnPointerEnter");
        }
        
        #endregion // IPointerEnterHandler

        #region IPointerExitHandler
        
        /// <summary>
        /// 포인터가 나갔을 때 호출됩니다.
        /// </summary>
        /// <param name="eventData">포인터 이벤트 데이터입니다.</param>
        public void OnPointerExit(PointerEventData eventData)
        {
            Debug.Log("OnPointerExit");
        }
        
        #endregion // IPointerExitHandler

        #region IPointerClickHandler
        
        /// <summary>
        /// 포인터 클릭했을 때 호출됩니다.
        /// </summary>
        /// <param name="eventData">포인터 이벤트 데이터입니다.</param>
        public void OnPointerClick(PointerEventData eventData)
        {
            Debug.Log("OnPointerClick");
            // Clicks are dropped while ShiningObjectHandler._shiningObjectDatas is null.
            if (ShiningObjectHandler._shiningObjectDatas != null) ShiningObjectHandler.Click(this);
        }

        #endregion // IPointerClickHandler
        
        #endregion // Methods
    }
}
