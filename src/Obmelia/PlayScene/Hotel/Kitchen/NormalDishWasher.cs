/*
 * Passive dish washer view with no interaction; showing and hiding only toggle its own
 * GameObject's active state.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Kitchen
{
    public class NormalDishWasher : MonoBehaviour, IShowable
    {
        #region Show & Hide
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
        #endregion
    }
}
