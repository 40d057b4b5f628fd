/*
 * Cleared table variant whose Show and Hide are empty, so selecting it draws nothing by itself.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.Hotel.StaffRoom
{
    public class NormalStaffRoomTable : MonoBehaviour, IShowable
    {
        public void Show()
        {
        }
        public void Hide()
        {
        }
    }
}
