using UnityEngine;

namespace Obmelia.PlayScene
{
    /// <summary>
    /// 보물 오브젝트 정보입니다.
    /// </summary>
    public partial class TreasureObject : TreasureObjectBase
    {
        #region Fields

        [SerializeField]
        public GameObject _bubble;
        #endregion // Fields

        #region Properties

        #region IInteractable

        /// <inheritdoc cref="IInteractable.Interactable"/>
        public override bool Interactable
        {
            set
            {
                if (value)
                {
                    GetComponent<Renderer>().material = ObmeliaAppAssetHubModel.MaterialOutlineBaseGet();
                    _bubble.SetActive(true);
                }

                base.Interactable = value;
            }
        }
        
        #endregion // IInteractable

        #endregion // Properties
    }
}
