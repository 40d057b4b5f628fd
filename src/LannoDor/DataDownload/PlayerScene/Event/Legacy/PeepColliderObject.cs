/*
 * Relays pointer enter, exit and click to the OnHover, OnLeave and OnClick UnityEvents, each only
 * while Interactable is true.
 */
using Beebyte.Obfuscator;
using DG.Tweening;
using Obmelia.PlayScene;
using Newtonsoft.Json.Linq;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Obmelia.PlayScene.Event
{
    public class PeepColliderObject : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        /// <summary>
        /// Starts false, so nothing fires until something sets Interactable; subclasses may
        /// override the property.
        /// </summary>
        public bool _interactable = false;
        public virtual bool Interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }

        public UnityEvent OnClick;
        public UnityEvent OnHover;
        public UnityEvent OnLeave;

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (Interactable == false) return;

            OnHover.Invoke();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (Interactable == false) return;

            OnLeave.Invoke();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (Interactable == false) return;

            OnClick.Invoke();
        }

        /// <summary>
        /// OnLeave also fires on disable, with no Interactable check, so its listeners run whenever
        /// the object is disabled, even mid-hover.
        /// </summary>
        public void OnDisable()
        {
            OnLeave.Invoke();
        }
    }
}
