/*
 * Keeps the single list of minigame IDs set at random, in a single-record repository whose copies
 * get their own list. ShowAllData logs each ID.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class MiniGameManageDTO : IDTO
    {
        public List<MiniGameID> RandomSetMiniGameIDs = new();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO Clone()
        {
            var dto = new MiniGameManageDTO();

            // A new list, so shuffling or filling the copy's IDs stays local until
            // UpdateMiniGameManageData.
            dto.RandomSetMiniGameIDs = new(RandomSetMiniGameIDs);

            return dto;
        }
    }

    public class MiniGameManageRepository : RepositoryBase<MiniGameManageDTO>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var datas = GetData();

            SELREVANDebug.Log("====== 미니게임 매니즈 Data  Start ======");
            foreach (var pair in datas.RandomSetMiniGameIDs)
            {
                SELREVANDebug.Log($"- ({pair})");
            }
            SELREVANDebug.Log("====== 미니게임 매니즈 Data  End ======");
        }
    }
}
