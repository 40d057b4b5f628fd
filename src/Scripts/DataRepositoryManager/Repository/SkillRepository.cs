/*
 * Keeps each skill's level, lock flag and cooldown per SkillID, in a keyed repository seeded with
 * every ID on load. Learned is a JSON-ignored view of Level.
 */
using Obmelia;
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class SkillDTO : IDTO<SkillID>
    {
        public SkillID id;
        public int Level;
        public bool Locked;
        public int Cooldown;

        [Newtonsoft.Json.JsonIgnore]
        public bool Learned
        {
            get => Level > 0;
            // Setting true keeps any level already reached and lifts 0 to 1, so Level 3 stays 3.
            // Setting false puts Level at 0, so a later true starts again at 1.
            set => Level = value ? System.Math.Max(Level, 1) : 0;
        }

        public SkillID ID
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => id;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public IDTO<SkillID> Clone()
        {
            var dto = new SkillDTO();

            dto.id = id;
            dto.Level = Level;
            dto.Locked = Locked;
            dto.Cooldown = Cooldown;

            return dto;
        }
    }

    public class SkillRepository : RepositoryBase<SkillDTO, SkillID>
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override void ShowAllData()
        {
            var datas = GetData();

            SELREVANDebug.Log("====== 스킬 Data  Start ======");
            foreach (var pair in datas)
            {
                SELREVANDebug.Log($"{pair.Key} :\n" +
                    $"ID - ({pair.Value.id})\n" +
                    $"Level - ({pair.Value.Level})\n"
                    );
            }
            SELREVANDebug.Log("====== 아이템 Data  End ======");
        }
    }
}
