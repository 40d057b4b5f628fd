/*
 * Clean bed variant whose Show and Hide do nothing, so switching to it draws nothing by itself.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Hotel.Room
{
    public class NormalHotelRoomBed : MonoBehaviour, IShowable
    {
        public void Show()
        {
        }
        public void Hide()
        {
        }
    }
}
