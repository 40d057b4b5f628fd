/*
 * Keeps one beach-cleaning record for the whole game: the trash IDs already cleaned, completion
 * and today flags, the cleaning counts and the cleaning level. The single-record base hands out
 * Clone copies and stores updates as given. ShowAllData logs the cleaned IDs from a copy.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class BeachCleaningDTO : IDTO
    {
        public List<int> CleanedTrashIDs = new();
        public bool CleanCompleted = false;
        public int CleaningCount = 0;
        public int MaxCleaningCount = 1; // cleanings a day (one at the first level)
        public bool TodayCleaned = false;
        public int CleaningLevel = 1;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO Clone()
        {
            var dto = new BeachCleaningDTO();

            // A new list, so a caller adding IDs to a copy leaves the stored record unchanged
            // until the copy is passed back.
            dto.CleanedTrashIDs = new(CleanedTrashIDs);
            dto.CleanCompleted = CleanCompleted;
            dto.CleaningCount = CleaningCount;
            dto.MaxCleaningCount = MaxCleaningCount;
            dto.TodayCleaned = TodayCleaned;
            dto.CleaningLevel = CleaningLevel;

            return dto;
        }
    }

    public class BeachCleaningRepository : RepositoryBase<BeachCleaningDTO>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var data = GetData();

            SELREVANDebug.Log("===== 해변 청소 클리어 Data = Start =====");

            SELREVANDebug.Log($"Cleaned Trash IDs :\n");
            foreach (var id in data.CleanedTrashIDs)
            {
                SELREVANDebug.Log($"{id}");
            }

            SELREVANDebug.Log("===== 해변 청소 클리어 Data = Start =====");
        }
    }
}
