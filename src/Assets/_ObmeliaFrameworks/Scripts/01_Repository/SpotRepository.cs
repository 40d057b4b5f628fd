/*
 * Per-spot save data and its repository type. Clone copies field by field, so a clone shares the
 * same three dictionaries as its source.
 */
using System.Collections.Generic;

namespace Obmelia
{
    public class SpotDTO : IDTO<SpotID>
    {
        public SpotID id;
        public Dictionary<int, Dictionary<int, int>> RoomDatas;
        public Dictionary<int, MissionID> ActivateMissionID;
        public Dictionary<int, EventID> ActivateEventID;

        public SpotID ID => id;

        public IDTO<SpotID> Clone() => (IDTO<SpotID>)MemberwiseClone();
    }

    public class SpotRepository : RepositoryBase<SpotDTO, SpotID>
    {
    }
}
