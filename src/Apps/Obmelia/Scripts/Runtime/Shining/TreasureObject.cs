/*
 * Adds an outline highlight to a treasure object. Turning Interactable on swaps in the outline
 * material and shows the bubble. Turning it off restores the cached material and hides the bubble,
 * and the base class still stores the flag.
 */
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

        /// <summary>
        /// Caches the renderer's own shared material the first time the outline is applied, so it
        /// can be put back later.
        /// </summary>
        private Material _defaultMaterial;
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
                    if (_defaultMaterial == null)
                    {
                        _defaultMaterial = GetComponent<Renderer>().sharedMaterial;
                    }
                    GetComponent<Renderer>().material = ObmeliaAppAssetHubModel.MaterialOutlineBaseGet();
                    _bubble.SetActive(true);
                }
                else
                {
                    if (_defaultMaterial != null)
                    {
                        GetComponent<Renderer>().sharedMaterial = _defaultMaterial;
                    }
                    _bubble.SetActive(false);
                }

                base.Interactable = value;
            }
        }
        
        #endregion // IInteractable

        #endregion // Properties
    }
}
