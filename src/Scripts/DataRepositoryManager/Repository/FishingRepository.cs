/*
 * Counts catches per FishID in a keyed repository. It seeds every FishID with CatchAmount 0 on
 * load and exchanges clones with callers; ShowAllData logs each fish's count.
 */
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class FishRepository : RepositoryBase<FishingDTO, FishID>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var data = GetData();

            SELREVANDebug.Log("====== 낚시 제한 Data = Start ======");
            foreach (var kv in data)
            {
                SELREVANDebug.Log($"{kv.Key} : " +
                             $"FishID - ({kv.Value.id})\n" +
                             $"CatchAmount - ({kv.Value.CatchAmount})");
            }
            SELREVANDebug.Log("====== 낚시 제한 Data = End ======");
        }
    }

    public class FishingDTO : IDTO<FishID>
    {
        public FishID id;
        /// <summary>
        /// Per-fish count. To keep a catch, read a copy, raise the count (for example from 0 to 1
        /// on the first catch) and pass it to UpdateFishingData.
        /// </summary>
        public int CatchAmount = 0;

        public FishID ID
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => id;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO<FishID> Clone()
        {
            var dto = new FishingDTO();

            dto.id = id;
            dto.CatchAmount = CatchAmount;

            return dto;
        }
    }
}
