/*
 * Base for objects in a spot that can be shown, hidden and flagged as interactable. Showing and
 * hiding toggle the GameObject's active state, and subclasses override Interactable or Show to add
 * visuals or conditions.
 */
using UnityEngine;

namespace Obmelia.PlayScene
{
    /// <summary>
    /// 상태에 따른 오브젝트 정보입니다.
    /// </summary>
    public partial class SpotObject : MonoBehaviour, IInteractable, IShowable
    {
        #region Properties

        #region IInteractable
        
        /// <summary>
        /// Backing value for Interactable; overriding setters call the base to keep it in step.
        /// </summary>
        public bool _interactable;

        /// <inheritdoc cref="IInteractable.Interactable"/>
        public virtual bool Interactable
        {
            get => _interactable;
            set => _interactable = value;
        }
        
        #endregion // IInteractable

        #endregion // Properties
    
        #region Methods

        #region IShowable


        /// <inheritdoc cref="IShowable.Show"/>
        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        /// <inheritdoc cref="IShowable.Hide"/>
        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        #endregion // IShowable

        #endregion // Methods
    }
}
