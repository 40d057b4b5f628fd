using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene.Hotel
{
    public abstract partial class HotelSector
    {
        /// <summary>
        /// Another name for Hotel.
        /// </summary>
        public Hotel _hotel => Hotel;

        // The objects the sector shows while the player is in it
        public virtual List<GameObject> GetSectorObjects() => new();
    }
}
