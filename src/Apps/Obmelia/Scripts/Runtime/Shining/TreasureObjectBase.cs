/*
 * Treasure objects placed in a spot's sectors. Init stores the identifying data, registers the
 * object with the current play scene when one is active, and enables its sprite. Show activates
 * the object only when its spot and sector are the current ones. A pointer click hands the object
 * to TreasureObjectHandler without waiting for the result, and the enter and exit handlers only
 * log.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene
{
    /// <summary>
    /// 보물 오브젝트 기본 클래스입니다.
    /// </summary>
    public abstract class TreasureObjectBase : SpotObject, 
        ITreasureObject, IInitializable<TreasureObjectData>
        , IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        #region Properties

        #region ITreasureObject

        /// <summary>
        /// Spot, sector and treasure IDs; Name builds the object's key from these three, so
        /// changing Data changes the key.
        /// </summary>
        public TreasureObjectData _treasureObjectData;

        /// <inheritdoc cref="ITreasureObject.Data"/>
        public TreasureObjectData Data
        {
            get => _treasureObjectData;
            set => _treasureObjectData = value;
        }

        
        /// <inheritdoc cref="ITreasureObject.Name"/>
        public string Name => _treasureObjectData.SpotID.CreateTreasureObjectKey(_treasureObjectData.SectorID, _treasureObjectData.TreasureObjectID);
        
        #endregion // ITreasureObject

        #endregion // Properties
        
        #region Methods

        #region Initialize

        /// <inheritdoc cref="IInitializable{T}.Init"/>
        public void Init(TreasureObjectData data)
        {
            _treasureObjectData = data;

            // Binding happens only when the current scene is a PlaySceneHandler; in any other
            // scene the object is initialised but left unbound.
            if (TridentIns.Instance.EntrustCore.CurrentScene is PlaySceneHandler playScene)
                playScene.BindObject(this);

            GetComponent<SpriteRenderer>().enabled = true;
        }
        #endregion // Initialize

        #region IShowable


        /// <inheritdoc cref="IShowable.Show"/>
        public override void Show()
        {
            // A treasure from another spot, or from another sector of the current spot, keeps its
            // present active state instead of being shown.
            if (_treasureObjectData.SpotID != TridentIns.Instance.EntrustCore.CurrentSpot.SpotID)
                return;
            
            var curSectorID = TridentIns.Instance.EntrustCore.CurrentSpot.CurrentSector.SectorID;
            if (_treasureObjectData.SectorID != curSectorID)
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
            // Forget starts the click handling as a fire-and-forget UniTask, so this callback
            // returns before the handler finishes.
            TreasureObjectHandler.Click(this).Forget();
        }
        #endregion // IPointerClickHandler
        
        #endregion // Methods
    }
}
