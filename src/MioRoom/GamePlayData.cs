using System.Collections.Generic;
using Obmelia;
using Obmelia.PlayScene;

namespace MPack
{
    // The play data as the MPack-style scripts read it: the time of day and the outfits of Mio's home's residents
    public class GamePlayData
    {
        public static GamePlayData Instance { get; } = new();

        public Times TimeTable { get; } = new();
        public MioHomeData MioHome { get; } = new();

        public class Times
        {
            public TimeID CurrentTime => TimeManager.CurrentTimeID;
        }

        public class MioHomeData
        {
            public readonly Outfits OutfitEquips = new();
        }

        public class Outfits
        {
            public readonly Dictionary<NpcID, EquipData> _equips = new();
            public EquipData this[NpcID npcID] => _equips.TryGetValue(npcID, out var data) ? data : _equips[npcID] = new EquipData();
        }

        public class EquipData
        {
            public EquipID EquipID = EquipID.None;
            public bool BehindClipping;
        }
    }
}
