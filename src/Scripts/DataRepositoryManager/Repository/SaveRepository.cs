/*
 * Holds the single shrine-cleaning record in a single-record repository: cleaned trash IDs,
 * completion, a clean count and a list of shrine trash IDs. Clone gives both lists new copies, and
 * ShowAllData logs the cleaned IDs from a copy.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class ShrineCleaningDTO : IDTO
    {
        public List<int> CleanedTrashIDs = new();
        public bool CleanCompleted = false;
        public int CleanCount = 0;
        /// <summary>
        /// Saved alongside CleanedTrashIDs and copied separately, so the two lists never share
        /// storage.
        /// </summary>
        public List<int> ShrineTrashIDs = new();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO Clone()
        {
            var dto = new ShrineCleaningDTO();

            dto.CleanedTrashIDs = new(CleanedTrashIDs);
            dto.CleanCompleted = CleanCompleted;
            dto.CleanCount = CleanCount;
            dto.ShrineTrashIDs = new(ShrineTrashIDs);

            return dto;
        }
    }

    public class ShrineCleaningRepository : RepositoryBase<ShrineCleaningDTO>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var data = GetData();

            SELREVANDebug.Log("===== 신사 청소 클리어 Data = Start =====");

            SELREVANDebug.Log($"Cleaned Trash IDs :\n");
            foreach (var id in data.CleanedTrashIDs)
            {
                SELREVANDebug.Log($"{id} ");
            }

            SELREVANDebug.Log("===== 신사 청소 클리어 Data = Start =====");
        }
    }
}
