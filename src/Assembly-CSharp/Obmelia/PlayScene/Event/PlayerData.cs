using System.Linq;

namespace Obmelia.PlayScene.Event
{
    // The player's records as the treasure nights read them: the treasures taken so far
    public class PlayerData
    {
        public static PlayerData Instance { get; } = new();

        public readonly Records PlayRecords = new();

        public class Records
        {
            public int[] treasureIds => TreasureObjectHandler._treasureObjectStateDatas.Where(p => !p.Value.Available)
                .Select(p => TreasureObjectHandler._treasureObjectDatas[p.Key].TreasureObjectID).Distinct().ToArray();
        }
    }
}
