using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class LighthouseCleaningDTO : IDTO
    {
        public List<int> CleanedSwarmIDs = new();
        public bool CleanCompleted = false;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO Clone()
        {
            var dto = new LighthouseCleaningDTO();

            dto.CleanedSwarmIDs = new(CleanedSwarmIDs);
            dto.CleanCompleted = CleanCompleted;

            return dto;
        }
    }
    public class LighthouseCleaningRepository : RepositoryBase<LighthouseCleaningDTO>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var data = GetData();

            SELREVANDebug.Log("===== 등대 청소 클리어 Data = Start =====");

            SELREVANDebug.Log($"Cleaned Swarm IDs :\n");
            foreach (var id in data.CleanedSwarmIDs)
            {
                SELREVANDebug.Log($"{id} ");
            }

            SELREVANDebug.Log("===== 등대 청소 클리어 Data = Start =====");
        }
    }
}
