using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Lobby
{
    // The observed play area and the points (spawned boxes) that stand in it
    public static class ZonePointObserver
    {
        public static Transform Area;
        public static readonly List<Transform> ZonePointList = new();

        /// <summary>
        /// Switching areas empties the point list, so points never carry over from the previous
        /// area.
        /// </summary>
        public static void Observe(Transform area)
        {
            Area = area;
            ZonePointList.Clear();
        }
    }
}
