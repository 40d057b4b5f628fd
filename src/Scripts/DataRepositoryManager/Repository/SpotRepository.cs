/*
 * Keeps per-SpotID visited and available flags in a keyed repository seeded with every spot on
 * load. ShowAllData logs both flags for each spot.
 */
using Obmelia;
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class SpotDTO : IDTO<SpotID>
    {
        public SpotID id;
        public bool Visited;
        public bool Available;
        /// <summary>
        /// Neither saved nor copied by Clone, so every copy from GetSpotData has it null and
        /// UpdateSpotData never stores it. It lives only on the object it was set on.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public PelleTec.Data.DTOParameterObject Parameters;

        public SpotID ID
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => id;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO<SpotID> Clone()
        {
            var dto = new SpotDTO();

            dto.id = id;
            dto.Visited = Visited;
            dto.Available = Available;

            return dto;
        }
    }

    public class SpotRepository : RepositoryBase<SpotDTO, SpotID>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var datas = GetData();

            SELREVANDebug.Log("====== 스팟 Data  Start ======");
            foreach (var pair in datas)
            {
                SELREVANDebug.Log($"{pair.Key} :\n" +
                    $"방문함 - ({pair.Value.Visited})\n" +
                    $"방문함 - ({pair.Value.Available})"
                    );
            }
            SELREVANDebug.Log("====== 스팟 Data =====");

        }
    }
}
