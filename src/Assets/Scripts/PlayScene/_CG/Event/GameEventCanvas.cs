using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.GameSystem
{
    // The canvas the event rooms open on; CloseRoom closes a room and keeps it in the closed list
    [System.Serializable]
    public class GameEventCanvas
    {
        public readonly List<GameObject> ClosedRooms = new();

        public void CloseRoom(GameObject room)
        {
            if (room == null) return;
            room.SetActive(false);
            // A room closed twice is hidden again but listed once. A null room is ignored.
            if (!ClosedRooms.Contains(room)) ClosedRooms.Add(room);
        }
    }
}
