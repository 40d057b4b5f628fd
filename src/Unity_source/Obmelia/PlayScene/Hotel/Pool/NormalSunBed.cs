/*
 * Shows or hides the clean sun bed by toggling its GameObject, and holds no other state.
 */
#region

using UnityEngine;

#endregion

namespace Obmelia.PlayScene.Hotel.Pool
{
    public class NormalSunBed : MonoBehaviour, IShowable
    {
        #region Implementation of IShowable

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
