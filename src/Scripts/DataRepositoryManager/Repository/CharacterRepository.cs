using Obmelia;
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class CharacterDTO : IDTO<CharacterID>
    {
        public CharacterID id;
        public int Affection = 0;
        public int Levels = 1;

        public CharacterID ID
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => id;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO<CharacterID> Clone()
        {
            var dto = new CharacterDTO();

            dto.id = id;
            dto.Affection = Affection;
            dto.Levels = Levels;

            return dto;
        }
    }

    public class SubHeroineDTO : IDTO, IDTO<SubHeroineID>
    {
        public SubHeroineID id;
        public int Affection = 0;

        public SubHeroineID ID
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => id;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO Clone()
        {
            var dto = new SubHeroineDTO();

            dto.id = id;
            dto.Affection = Affection;

            return dto;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        IDTO<SubHeroineID> IDTO<SubHeroineID>.Clone()
        {
            var dto = new SubHeroineDTO();

            dto.id = id;
            dto.Affection = Affection;

            return dto;
        }
    }

    public class CharacterRepository : RepositoryBase<CharacterDTO, CharacterID>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var datas = GetData();

            SELREVANDebug.Log("====== 캐릭터 Data  Start ======");
            foreach (var pair in datas)
            {
                SELREVANDebug.Log($"{pair.Key} :\n" +
                    $"ID - ({pair.Value.id})\n" +
                    $"Affection - ({pair.Value.Affection})\n" +
                    $"Levels - ({pair.Value.Levels})\n"
                    );
            }
            SELREVANDebug.Log("====== 캐릭터 Data  End ======");
        }
    }

    public class SubHeroineRepository : RepositoryBase<SubHeroineDTO, SubHeroineID>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var datas = GetData();

            SELREVANDebug.Log("====== 서브 히로인 Data  Start ======");
            foreach (var pair in datas)
            {
                SELREVANDebug.Log($"{pair.Key} :\n" +
                    $"ID - ({pair.Value.id})\n" +
                    $"Affection - ({pair.Value.Affection})\n"
                    );
            }
            SELREVANDebug.Log("====== 서브 히로인 Data  End ======");
        }
    }
}
