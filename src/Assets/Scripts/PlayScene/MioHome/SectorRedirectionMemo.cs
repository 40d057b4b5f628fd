using System;
using System.Collections.Generic;

namespace Obmelia.PlayScene.MioHome
{
    // Where an arrow (or a room) sends the player instead: direction -> room (RoomID); 0 leads nowhere
    [Serializable]
    public class SectorRedirectionMemo
    {
        public Dictionary<MoveDirection, int> _sectorRedirections = new();
    }
}
