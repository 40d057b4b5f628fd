using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class MissionDTO : IDTO<MissionID>
    {
        public MissionID id;
        public MissionState State;
        public int CompleteDay = 0;
        public Dictionary<int, int> Datas = new();

        public MissionID ID
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => id;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO<MissionID> Clone()
        {
            var dto = new MissionDTO();
            dto.id = id;
            dto.State = State;
            dto.CompleteDay = CompleteDay;
            dto.Datas = new(Datas);
            return dto;
        }

    }

    public class MissionRepository : RepositoryBase<MissionDTO, MissionID>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var datas = GetData();

            SELREVANDebug.Log("====== 미션시스템 Data  Start ======");
            foreach (var pair in datas)
            {
                SELREVANDebug.Log($"{pair.Key} :\n" +
                    $"ID - ({pair.Value.id})\n" +
                    $"State - ({pair.Value.State})\n" +
                    $"CompleteDay = ({pair.Value.CompleteDay})\n" +
                    $"Datas = {{" +
                    $"{string.Join(", ", pair.Value.Datas.Keys)}" +
                    $"{string.Join(", ", pair.Value.Datas.Values)}" +
                    $"}}"
                    );
            }
            SELREVANDebug.Log("====== 미션시스템 Data  End ======");
        }
    }
}
