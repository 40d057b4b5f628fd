/*
 * Keeps, per NpcID, the mission that NPC activates and a map of integer pairs. The keyed
 * repository seeds every NpcID on load and works on clones, and ShowAllData logs each pair as
 * {key-value}.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class NpcDTO : IDTO<NpcID>
    {
        public NpcID id; 
        /// <summary>
        /// Has no initialiser, so seeded entries hold the MissionID enum's zero value.
        /// </summary>
        public MissionID ActivateMissionID;

        /// <summary>
        /// MissionNameID - State
        /// </summary>
        public Dictionary<int, int> Datas = new();

        public NpcID ID
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => id;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO<NpcID> Clone()
        {
            var dto = new NpcDTO();
            dto.id = id;
            dto.ActivateMissionID = ActivateMissionID;

            // A new dictionary, so a caller's edits to a copy's pairs stay local until
            // UpdateNpcData.
            dto.Datas = new(Datas);
            return dto;
        }
    }

    public class NpcRepository : RepositoryBase<NpcDTO, NpcID>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var datas = GetData();

            SELREVANDebug.Log("====== NPC 관계도 Data  Start ======");
            foreach (var pair in datas)
            {
                SELREVANDebug.Log($"{pair.Key} :\n" +
                    $"ID - ({pair.Value.id})\n" +
                    $"ActivateMissionID - ({pair.Value.ActivateMissionID})\n\n" +
                    $"앞 - MissionNameID / 뒤 - State\n" +
                    $"=> {{" +
                    $"{string.Join(", \n", pair.Value.Datas.Select(kv => $"{{{ kv.Key }-{kv.Value}}}"))}" +
                    $"}}"
                    );
            }
            SELREVANDebug.Log("====== NPC 관계도 Data  End ======");
        }
    }
}
