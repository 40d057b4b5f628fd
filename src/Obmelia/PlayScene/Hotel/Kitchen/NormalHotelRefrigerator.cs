/*
 * Closed-refrigerator visual; HotelRefrigerator turns it on or off opposite to its
 * interactability.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Kitchen
{
    public class NormalHotelRefrigerator : MonoBehaviour, IShowable
    {
        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
