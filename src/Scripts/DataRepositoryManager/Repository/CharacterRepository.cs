/*
 * Holds a relationship record for each heroine (CharacterDTO) and a sub-heroine affection record,
 * each in a repository keyed by its enum. CharacterRepository keeps its dictionary as a
 * CharacterTable after every load. Scene code can then call Add to register a heroine without
 * losing a record restored from a save: for an initialised saved record, Add only refreshes the
 * unsaved SectorID hook and the favour limits. Clone copies every field, including the shared
 * SectorID delegate, which JSON never stores.
 */
using CysharpExtension;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Obmelia;
using Obmelia.PlayScene;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Obmelia
{
    public class CharacterDTO : IDTO<CharacterID>
    {
        public CharacterID id;
        public int Affection = 0;
        public int Levels = 1;
        /// <summary>
        /// Set by CharacterTable.Add and saved with the record; true marks an entry whose saved
        /// state Add must keep. Entries seeded by the keyed LoadData start as false.
        /// </summary>
        public bool Initialized;

        public CharacterPatternID CharacterPatternID;
        /// <summary>
        /// Not serialised, so after a save is loaded it is null until CharacterTable.Add supplies
        /// it.
        /// </summary>
        [JsonIgnore] public Func<Character, CharacterSectorID> SectorID;
        public SetPointID SetPointID;
        public SpotID Spot = SpotID.None;
        public int sector = 0;
        public string NickName = "";
        public string Detail = "";
        public string HeroineSummary = "";
        public int DailyNum = 0;
        public int TodayGiftCount = 0;
        public int TodayTalkCount = 0;
        [JsonIgnore] public int Favor { get => Affection; set => Affection = value; }   // the first commit's callers (CharacterManager.IncreaseFavor) write Favor: one value with Affection
        public int FavorLimit = 0;
        public int FavorLimitLow = 0;
        public int Libido = 0;
        public EventID EventID = EventID.None;
        public DateID DateID = DateID.None;
        public MissionID MissionID = MissionID.None;
        public CharacterID LastMissionCharacterID = CharacterID.None;

        [JsonIgnore] public CharacterID characterID => id;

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
            dto.Initialized = Initialized;
            dto.CharacterPatternID = CharacterPatternID;
            // The delegate is copied by reference, so every clone calls the same hook.
            dto.SectorID = SectorID;
            dto.SetPointID = SetPointID;
            dto.Spot = Spot;
            dto.sector = sector;
            dto.NickName = NickName;
            dto.Detail = Detail;
            dto.HeroineSummary = HeroineSummary;
            dto.DailyNum = DailyNum;
            dto.TodayGiftCount = TodayGiftCount;
            dto.TodayTalkCount = TodayTalkCount;
            dto.FavorLimit = FavorLimit;
            dto.FavorLimitLow = FavorLimitLow;
            dto.Libido = Libido;
            dto.EventID = EventID;
            dto.DateID = DateID;
            dto.MissionID = MissionID;
            dto.LastMissionCharacterID = LastMissionCharacterID;

            return dto;
        }
    }

    /// <summary>
    /// Implements both clone interfaces, and both produce identical copies. The keyed repository
    /// constrains T to IDTO&lt;SubHeroineID&gt;, so its GetData and UpdateData go through the
    /// explicit implementation below.
    /// </summary>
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

    // The live heroine entries; a manager's Add keeps an entry that came from a save.
    public class CharacterTable : Dictionary<CharacterID, CharacterDTO>
    {
        /// <summary>
        /// Copies the entries into a new table. The CharacterDTO objects themselves are shared with
        /// the source dictionary.
        /// </summary>
        public CharacterTable(IDictionary<CharacterID, CharacterDTO> entries) : base(entries) { }

        /// <summary>
        /// Returns the live stored record, not a copy, or null when the ID has no entry.
        /// </summary>
        public CharacterDTO LookUp(CharacterID id) => TryGetValue(id, out var dto) ? dto : null;

        /// <summary>
        /// Hides Dictionary.Add, so it runs only when called through a reference typed as
        /// CharacterTable; a call through a Dictionary reference gets the base Add, which throws on
        /// an existing key. This version does not throw on an existing key: it keeps an initialised
        /// entry or stores dto. For example, a seeded entry has Initialized false, so the first Add
        /// for that ID replaces it.
        /// </summary>
        public new void Add(CharacterID id, CharacterDTO dto)
        {
            if (TryGetValue(id, out var saved) && saved.Initialized)
            {
                // master data and scene hooks are not saved: take them from the new entry
                saved.SectorID = dto.SectorID;
                saved.FavorLimit = dto.FavorLimit;
                saved.FavorLimitLow = dto.FavorLimitLow;
                return;
            }
            // The incoming dto itself is stored and changed in place. Its id is forced to the key
            // and Initialized is set, so after a save and reload, Add keeps it.
            dto.id = id;
            dto.Initialized = true;
            this[id] = dto;
        }
    }

    public class CharacterRepository : RepositoryBase<CharacterDTO, CharacterID>
    {
        /// <summary>
        /// Gives live access to the table. If data is a plain dictionary, it is wrapped once and
        /// stored back, so later calls return the same table.
        /// </summary>
        public CharacterTable Table => data as CharacterTable ?? (CharacterTable)(data = new CharacterTable(data));

        public override void LoadData(JToken token)
        {
            base.LoadData(token);
            // Re-wrap after every load, because the base replaces data with a plain dictionary of
            // seeded and saved entries.
            data = new CharacterTable(data);
        }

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
