/*
 * Holds a plain interactable flag set by HotelRoomTable, and shows or hides the normal table by
 * toggling its GameObject.
 */
#region

using UnityEngine;

#endregion

namespace Obmelia.PlayScene.Hotel.Room
{
    public class NormalHotelRoomTable : MonoBehaviour, IShowable
    {
        public bool Interactable { get; set; }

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
