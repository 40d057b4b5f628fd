/*
 * Forwards Unity pointer click, enter and exit events on this object to three optional callbacks,
 * and keeps the Fishing instance passed to Init.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Content.Fishing
{
    public class FishingBaitArea : MonoBehaviour,
        IInitializable<global::Obmelia.PlayScene.Content.Fishing.Fishing>,
        IPointerClickHandler,
        IPointerEnterHandler,
        IPointerExitHandler
    {
        public global::Obmelia.PlayScene.Content.Fishing.Fishing _fishing;
        public Action OnClickArea;
        public Action OnEnterArea;
        public Action OnLeaveArea;

        public void Init(global::Obmelia.PlayScene.Content.Fishing.Fishing fishing)
        {
            _fishing = fishing;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            OnClickArea?.Invoke();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            OnEnterArea?.Invoke();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            OnLeaveArea?.Invoke();
        }

        /// <summary>
        /// Fires the leave callback when the component is disabled, so a listener tracking hover is
        /// told the pointer has left even though no exit event arrives.
        /// </summary>
        public void OnDisable()
        {
            OnLeaveArea?.Invoke();
        }
    }
}
