/*
 * Keeps one game-wide cook counter in a single-record repository. Clone copies the count for
 * callers, and ShowAllData logs it on one line with the section header.
 */
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class CookDTO : IDTO
    {
        public int CookAmount = 0;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO Clone()
        {
            var dto = new CookDTO();

            dto.CookAmount = CookAmount;

            return dto;
        }
    }

    public class CookRepository : RepositoryBase<CookDTO>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var data = GetData();

            SELREVANDebug.Log($"====== 요리 제한 Data = Start ======" +
                $"{data.CookAmount}회");
            SELREVANDebug.Log("====== 요리 제한 Data = End ======");
        }
    }
}
