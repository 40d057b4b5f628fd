using System.Collections.Generic;
using System.Linq;
using MDorririo;
using UnityEngine;

namespace Obmelia.PlayScene.MioHome
{
    // Mio's home: its rooms are its sectors (keyed by their SectorID); the player's figure leads through them.
    public partial class MioHome : IWarmup
    {
        // The rooms join the home when it is initialized (Spot.Init), before MioHome.Init reads their move points
        public void Warmup()
        {
            foreach (var room in _rooms.Values) room.Init(this);
        }

        [SerializeField] public LeadBehaviorKit _leadBehaviorKit;

        // the player is the one who leads
        public LeadBehaviorKit _player => _leadBehaviorKit;

        public Color BackgroundColor => ColorTable.ByTime(TimeManager.CurrentTimeID);

        public override IReadOnlyDictionary<int, Sector> Sectors => _rooms.Values.ToDictionary(room => (int)room._sectorID, room => (Sector)room);

        public struct LeadData
        {
            public int Sector;
            public string SectorName;
        }

        // Where each room leads the player: its sector and name
        public Dictionary<RoomID, LeadData> LeadDatas => _rooms.ToDictionary(pair => pair.Key, pair => new LeadData { Sector = (int)pair.Value._sectorID, SectorName = pair.Value.Name });

        public void SetRoomAble(KeyValuePair<RoomID, MioHomeRoom> room, bool able) => SetRoomAble(room.Key, able);

        // A room is shown when it is the current one and not closed
        public void SetRoomAble(RoomID roomID) => SetRoomAble(roomID, roomID == CurrentRoom && _rooms.TryGetValue(roomID, out var room) && room.State != SectorState.Inactive);

        public void SetRoomAble(RoomID roomID, bool able)
        {
            if (!_rooms.TryGetValue(roomID, out var room)) return;
            if (able) room.Show();
            else room.Hide();
            room.SetRoomName(able);
        }

        public void MovePlayerSector(int sectorID)
        {
            _currentSector = sectorID;
            var room = _rooms.Values.FirstOrDefault(r => (int)r._sectorID == sectorID);
            if (room != null && room.SetPoints.TryGetValue((int)SetPointID.TownSetPoint, out var point)) _leadBehaviorKit.MovePoint = point;
        }

        // The arrows of the current room that lead to other rooms (not out of the home)
        public List<MovePoint> GetNormalSectorMovePoints() =>
            _rooms.TryGetValue(CurrentRoom, out var room) ? room.MovePoints.Values.Where(point => point._targetSpot == SpotID.None || point._targetSpot == SpotID.MioHome).ToList() : new List<MovePoint>();
    }
}
