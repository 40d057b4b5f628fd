/*
 * Keeps the single player record in a single-record repository: name, current map, spot and
 * sector, daily counters and the list of story scene flags. GetSaveSlotData reads its Name for
 * slot summaries.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class PlayerDTO : IDTO
    {
        public string Name = "";
        /// <summary>
        /// A new game starts with map and spot at Max and sector at 0, before any placement sets
        /// them.
        /// </summary>
        public MapID CurrentMap = MapID.Max;
        public SpotID CurrentSpot = SpotID.Max;
        public int CurrentSector = 0;
        public int TodayNapCount = 0;
        public int TodayEmaWishCount = 0;
        public List<int> StorySceneFlags = new();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO Clone()
        {
            var dto = new PlayerDTO();

            dto.Name = Name;
            dto.CurrentMap = CurrentMap;
            dto.CurrentSpot = CurrentSpot;
            dto.CurrentSector = CurrentSector;
            dto.TodayNapCount = TodayNapCount;
            dto.TodayEmaWishCount = TodayEmaWishCount;
            // A new list; every other field is a value or a string, so the copy shares nothing
            // mutable.
            dto.StorySceneFlags = new(StorySceneFlags);

            return dto;
        }
    }

    public class PlayerRepository : RepositoryBase<PlayerDTO>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var datas = GetData();

            SELREVANDebug.Log("====== 플레이어 Data  Start ======");
            SELREVANDebug.Log($"이름 - {datas.Name}\n" +
                $"현재 맵 ID - {datas.CurrentMap}\n" +
                $"현재 스팟 ID - {datas.CurrentSpot}\n" 
                );
            SELREVANDebug.Log("====== 플레이어 Data  End ======");
        }
    }
}
