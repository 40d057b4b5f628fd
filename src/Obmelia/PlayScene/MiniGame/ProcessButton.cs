using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame
{
    // The hint button of a tutorial mini-game: a click runs the action the game gave it
    public class ProcessButton : MonoBehaviour, IPointerClickHandler
    {
        public Action onClick;

        /// <summary>
        /// A null onClick makes a click do nothing; assigning the field replaces any earlier
        /// action.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) => onClick?.Invoke();
    }
}
