/*
 * Tracks, per MiniGameID, whether each minigame is available, reserved and complete. The keyed
 * repository is seeded with every ID on load, and Clone copies all three flags.
 */
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class MiniGameDTO : IDTO<MiniGameID>
    {
        public MiniGameID id;
        /// <summary>
        /// All three flags start false in a new game.
        /// </summary>
        public bool Available = false;
        public bool IsReserved = false;
        public bool IsComplete = false;
        /// <summary>
        /// Alias of id, kept out of the JSON so the id is written once. Setting it changes the key
        /// that UpdateMiniGameData will look up.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public MiniGameID MiniGameID { get => id; set => id = value; }

        public MiniGameID ID
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => id;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO<MiniGameID> Clone()
        {
            var dto = new MiniGameDTO();
            dto.id = id;
            dto.Available = Available;
            dto.IsReserved = IsReserved;
            dto.IsComplete = IsComplete;
            return dto;
        }
    }

    public class MiniGameRepository : RepositoryBase<MiniGameDTO, MiniGameID>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var datas = GetData();

            SELREVANDebug.Log("====== 미니게임 도달 Data  Start ======");
            foreach (var pair in datas)
            {
                SELREVANDebug.Log($"{pair.Key} :\n" +
                    $"ID - ({pair.Value.id}), \n" +
                    $"Available - ({pair.Value.Available}), \n" +
                    $"IsReserved - ({pair.Value.IsReserved})"
                    );
            }
            SELREVANDebug.Log("====== 미니게임 도달 Data  End ======");
        }
    }
}
