/*
 * Tracks how many times each date has been done, keyed by DateID. The keyed base seeds every
 * DateID with DoCount 0 on load, hands out clones, and replaces only entries for IDs it already
 * holds.
 */
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class DateDTO : IDTO<DateID>
    {
        public DateID id;
        /// <summary>
        /// Starts at 0 for every date in a new game. Raising it means reading the record,
        /// incrementing the copy and passing it to UpdateDateData.
        /// </summary>
        public int DoCount = 0;

        public DateID ID
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => id;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO<DateID> Clone()
        {
            var dto = new DateDTO();

            dto.id = id;
            dto.DoCount = DoCount;

            return dto;
        }
    }

    public class DateRepository : RepositoryBase<DateDTO, DateID>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var datas = GetData();

            SELREVANDebug.Log("====== 데이트 시스템 Data  Start ======");
            foreach (var pair in datas)
            {
                SELREVANDebug.Log($"{pair.Key} :\n" +
                    $"ID - ({pair.Value.id})\n" +
                    $"DoCount = ({pair.Value.DoCount})\n"
                    );
            }
            SELREVANDebug.Log("====== 데이트 시스템 Data  End ======");
        }
    }
}
