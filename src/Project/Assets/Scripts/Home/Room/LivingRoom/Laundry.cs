using UnityEngine;

namespace Obmelia.PlayScene.Home.LivingRoom
{
    // Laundry lying in the living room: put away when the room is cleaned.
    public class Laundry : MonoBehaviour
    {
        public void CleanTrigger() => gameObject.SetActive(false);
    }
}
