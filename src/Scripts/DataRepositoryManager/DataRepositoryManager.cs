/*
 * Gathers every game-state repository behind one singleton and moves them together between memory
 * and a save slot. Init and ResetRepository give each repository its new-game state by loading
 * null. LoadSaveData parses a slot's JSON and hands each repository the token under its DataKey,
 * and GetRepositoryDataToSave builds that same shape back as one JSON string per key plus the
 * version and save time. The remaining methods are thin accessors: getters return Clone copies, so
 * a change lands only when the matching Update method is called. The save key list and the load
 * key list must stay in step, because a key missing from a save leaves that repository at its
 * new-game state.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Obmelia
{
    public class DataRepositoryManager : Singleton<DataRepositoryManager>
    {

        #region Repository
        /// <summary>
        /// Every repository exists from construction, but the keyed ones start with an empty
        /// dictionary and get one entry per ID only once LoadData runs. Init or LoadSaveData must
        /// therefore come before any keyed lookup.
        /// </summary>
        public PlayerRepository _playerRepository = new();
        public TimeRepository _timeRepository = new();

        public SpotRepository _spotRepository = new();
        public CostRepository _costRepository = new();

        public CharacterRepository _characterRepository = new();
        public SubHeroineRepository _subHeroineRepository = new();
        public NpcRepository _npcRepository = new();

        public MiniGameManageRepository _miniGameManageRepository = new();
        public MiniGameRepository _miniGameRepository = new();

        public EventRepository _eventRepository = new();
        public DateRepository _dateRepository = new();
        public MissionRepository _missionRepository = new();

        public ItemRepository _itemRepository = new();
        public SkillRepository _skillRepository = new();

        public FishRepository _fishRepository = new();
        public CookRepository _cookRepository = new();

        public BeachCleaningRepository _beachCleaningRepository = new();
        public LighthouseCleaningRepository _lighthouseCleaningRepository = new();
        public ShrineCleaningRepository _shrineCleaningRepository = new();

        public FarmEquipRepository _farmEquipRepository = new();
        public FarmRepository _farmRepository = new();
        #endregion

        /// <summary>
        /// Version and save time of the last loaded save. GetRepositoryDataToSave writes fresh
        /// values into the JSON but does not update these fields, so after a save they still hold
        /// the loaded slot's values until the next LoadSaveData.
        /// </summary>
        public string _version;
        public string Version
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _version;
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set => _version = value;
        }

        /// <summary>
        /// Read by GetSaveSlotData. It stays at DateTime's default until a non-empty slot has been
        /// loaded.
        /// </summary>
        public DateTime _saveTime;
        public DateTime SaveTime
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => _saveTime;
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set => _saveTime = value;
        }
        /// <summary>
        /// Loads null into every repository so each starts from its new-game defaults. For
        /// CostRepository that null triggers the starting AP, Vitality and Level amounts, and for
        /// CharacterRepository the load also wraps the data in a CharacterTable.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Init()
        {
            _playerRepository.LoadData(null);
            _timeRepository.LoadData(null);

            _spotRepository.LoadData(null);
            _costRepository.LoadData(null);
            
            _characterRepository.LoadData(null);
            _subHeroineRepository.LoadData(null);
            _npcRepository.LoadData(null);

            _miniGameManageRepository.LoadData(null);
            _miniGameRepository.LoadData(null);

            _eventRepository.LoadData(null);
            _dateRepository.LoadData(null);
            _missionRepository.LoadData(null);

            _itemRepository.LoadData(null);
            _skillRepository.LoadData(null);

            _fishRepository.LoadData(null);
            _cookRepository.LoadData(null);

            _beachCleaningRepository.LoadData(null);
            _lighthouseCleaningRepository.LoadData(null);
            _shrineCleaningRepository.LoadData(null);

            _farmEquipRepository.LoadData(null);
            _farmRepository.LoadData(null);
        }

        /// <summary>
        /// Performs the same null load as Init and is used by LoadSaveData when a slot is empty. It
        /// leaves Version and SaveTime untouched, so they keep whatever the previous load set.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void ResetRepository()
        {
            _playerRepository.LoadData(null);
            _timeRepository.LoadData(null);

            _spotRepository.LoadData(null);
            _costRepository.LoadData(null);

            _characterRepository.LoadData(null);
            _subHeroineRepository.LoadData(null);
            _npcRepository.LoadData(null);

            _miniGameManageRepository.LoadData(null);
            _miniGameRepository.LoadData(null);

            _eventRepository.LoadData(null);
            _dateRepository.LoadData(null);
            _missionRepository.LoadData(null);

            _itemRepository.LoadData(null);
            _skillRepository.LoadData(null);

            _fishRepository.LoadData(null);
            _cookRepository.LoadData(null);

            _beachCleaningRepository.LoadData(null);
            _lighthouseCleaningRepository.LoadData(null);
            _shrineCleaningRepository.LoadData(null);

            _farmEquipRepository.LoadData(null);
            _farmRepository.LoadData(null);
        }

        /// <summary>
        /// Restores every repository from the save string of slotID. The string is fetched once for
        /// the empty check and again for parsing. JObject.Parse throws on malformed text before
        /// anything is assigned, so a parse failure leaves Version, SaveTime and every repository
        /// as they were.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void LoadSaveData(int slotID)
        {
            if(string.IsNullOrEmpty(SELREVANGameManager.SaveData.GetSaveData(slotID)))
            {
                ResetRepository();
                return;
            }

            JObject jObject = JObject.Parse(SELREVANGameManager.SaveData.GetSaveData(slotID));
            // A missing version key gives a null Version through Json.NET's explicit string
            // conversion.
            var jToken = jObject[DataKey.Version];
            Version = (string)jToken;

            jToken = jObject[DataKey.SaveTime];
            SaveTime = (DateTime)jToken;

            // Each repository gets the token under its key, or null when the key is absent, which
            // makes that repository load its new-game defaults. A token may be a JSON string or an
            // inline object, because RepositoryJson.Read accepts both.
            _playerRepository.LoadData(jObject[DataKey.PlayerData]);
            _timeRepository.LoadData(jObject[DataKey.TimeData]);

            _spotRepository.LoadData(jObject[DataKey.SpotData]);
            _costRepository.LoadData(jObject[DataKey.CostData]);

            // After this load the character data is a CharacterTable again, so CharacterTable.Add
            // can merge scene entries into the restored records.
            _characterRepository.LoadData(jObject[DataKey.CharacterData]);
            _subHeroineRepository.LoadData(jObject[DataKey.SubHeroineData]);
            _npcRepository.LoadData(jObject[DataKey.NpcData]);

            _miniGameManageRepository.LoadData(jObject[DataKey.MiniGameManageData]);
            _miniGameRepository.LoadData(jObject[DataKey.MiniGameData]);

            _eventRepository.LoadData(jObject[DataKey.EventData]);
            _dateRepository.LoadData(jObject[DataKey.DateData]);
            _missionRepository.LoadData(jObject[DataKey.MissionData]);

            _itemRepository.LoadData(jObject[DataKey.ItemData]);
            _skillRepository.LoadData(jObject[DataKey.SkillData]);

            _fishRepository.LoadData(jObject[DataKey.FishData]);
            _cookRepository.LoadData(jObject[DataKey.CookData]);

            _beachCleaningRepository.LoadData(jObject[DataKey.BeachCleaningData]);
            _lighthouseCleaningRepository.LoadData(jObject[DataKey.LighthouseCleaningData]);
            _shrineCleaningRepository.LoadData(jObject[DataKey.ShrineCleaningData]);

            _farmEquipRepository.LoadData(jObject[DataKey.FarmEquipData]);
            _farmRepository.LoadData(jObject[DataKey.FarmData]);
        }

        /// <summary>
        /// Builds the slot summary from the current in-memory state, not from the slot's stored
        /// save. The name comes from the loaded player data, the time comes from SaveTime, and
        /// slotID is only copied through. Call it after LoadSaveData for the matching slot, or the
        /// summary describes whatever was loaded last.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public SaveSlotData GetSaveSlotData(int slotID)
        {
            var playerData = GetPlayerData();

            return new SaveSlotData()
            {
                Name = playerData.Name,
                SaveTime = SaveTime,
                SlotID = slotID
            };
        }

        #region RepositoryData
        /// <summary>
        /// Builds the save document in the shape LoadSaveData reads. Each repository contributes
        /// the string from its GetSaveData, so its data is stored as a JSON string nested inside
        /// this object rather than as an inline object, and RepositoryJson.Read unwraps it on load.
        /// JObject.Add throws on a repeated key, so each DataKey constant must stay distinct.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public JObject GetRepositoryDataToSave()
        {
            JObject jObject = new JObject();
            
            jObject.Add(DataKey.Version, Application.version);
            // DateTime.Now is the local clock. LoadSaveData casts this token back to a DateTime
            // and stores it in SaveTime.
            jObject.Add(DataKey.SaveTime, DateTime.Now);

            jObject.Add(DataKey.PlayerData, _playerRepository.GetSaveData());
            jObject.Add(DataKey.TimeData, _timeRepository.GetSaveData());

            jObject.Add(DataKey.SpotData, _spotRepository.GetSaveData());
            jObject.Add(DataKey.CostData, _costRepository.GetSaveData());

            jObject.Add(DataKey.CharacterData, _characterRepository.GetSaveData());
            jObject.Add(DataKey.SubHeroineData, _subHeroineRepository.GetSaveData());
            jObject.Add(DataKey.NpcData, _npcRepository.GetSaveData());

            jObject.Add(DataKey.MiniGameManageData, _miniGameManageRepository.GetSaveData());
            jObject.Add(DataKey.MiniGameData, _miniGameRepository.GetSaveData());

            jObject.Add(DataKey.EventData, _eventRepository.GetSaveData());
            jObject.Add(DataKey.DateData, _dateRepository.GetSaveData());
            jObject.Add(DataKey.MissionData, _missionRepository.GetSaveData());

            jObject.Add(DataKey.ItemData, _itemRepository.GetSaveData());
            jObject.Add(DataKey.SkillData, _skillRepository.GetSaveData());

            jObject.Add(DataKey.FishData, _fishRepository.GetSaveData());
            jObject.Add(DataKey.CookData, _cookRepository.GetSaveData());

            jObject.Add(DataKey.BeachCleaningData, _beachCleaningRepository.GetSaveData());
            jObject.Add(DataKey.LighthouseCleaningData, _lighthouseCleaningRepository.GetSaveData());
            jObject.Add(DataKey.ShrineCleaningData, _shrineCleaningRepository.GetSaveData());

            jObject.Add(DataKey.FarmEquipData, _farmEquipRepository.GetSaveData());
            jObject.Add(DataKey.FarmData, _farmRepository.GetSaveData());

            return jObject;
        }

        /// <summary>
        /// Property names of the save JSON, shared by saving and loading. If a value is renamed,
        /// saves written under the old name no longer find their entry, and that repository falls
        /// back to its new-game state on load.
        /// </summary>
        public static class DataKey
        {
            public const string PlayerData = "playerData";
            public const string TimeData = "timeData";

            public const string SpotData = "spotData";
            public const string CostData = "costData";

            public const string CharacterData = "characterData";
            public const string SubHeroineData = "subheroineData";
            public const string NpcData = "npcData";

            public const string MiniGameManageData = "miniGameManageData";
            public const string MiniGameData = "miniGameData";

            public const string EventData = "eventData";
            public const string DateData = "dateData";
            public const string MissionData = "missionData";
            
            public const string ItemData = "itemData";
            public const string SkillData = "skillData";

            public const string FishData = "fishData";
            public const string CookData = "cookData";

            public const string BeachCleaningData = "beachCleaningData";
            public const string LighthouseCleaningData = "lighthouseCleaningData";
            public const string ShrineCleaningData = "shrineCleaningData";

            public const string FarmEquipData = "farmEquipData";
            public const string FarmData = "farmData";

            public const string Version = "version";
            public const string SaveTime = "saveTime";
        }

        #endregion

        #region Player

        /// <summary>
        /// Returns a clone of the player record; edit the copy and pass it to UpdatePlayerData.
        /// Single-record repositories store the passed object itself, so a reference kept after
        /// UpdatePlayerData still edits the stored data directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public PlayerDTO GetPlayerData()
        {
            return _playerRepository.GetData();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdatePlayerData(PlayerDTO dto)
        {
            _playerRepository.UpdateData(dto);
        }
        #endregion

        #region Time

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public TimeDTO GetTimeData()
        {
            return _timeRepository.GetData();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateTimeData(TimeDTO dto)
        {
            _timeRepository.UpdateData(dto);
        }

        #endregion

        #region Spot

        /// <summary>
        /// Returns a new dictionary holding a clone of every spot. Adding, removing or editing
        /// entries in it never reaches the repository.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Dictionary<SpotID, SpotDTO> GetSpotDatas()
        {
            return _spotRepository.GetData();
        }

        /// <summary>
        /// Returns a clone of one spot, or null with an error logged when the ID has no entry.
        /// After any load every SpotID value has an entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public SpotDTO GetSpotData(SpotID spotID)
        {
            return _spotRepository.GetData(spotID);
        }

        /// <summary>
        /// Stores a clone of dto under dto.ID, and only replaces an existing entry; an unknown ID
        /// is logged and dropped. SpotDTO.Clone leaves Parameters out, so that field is never
        /// stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateSpotData(SpotDTO dto)
        {
            _spotRepository.UpdateData(dto);
        }

        #endregion

        #region Cost

        /// <summary>
        /// Returns the amount record for one CostID. Every CostID value holds a seeded entry after
        /// any load, so null comes back only before Init or LoadSaveData.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public CostDTO GetCostData(CostID id)
        {
            return _costRepository.GetData(id);
        }

        /// <summary>
        /// Replaces the stored record with a copy of dto. For example, spending 1 AP from 3 means
        /// reading the entry, setting Amount to 2 on the copy and passing it here.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateCostData(CostDTO dto)
        {
            _costRepository.UpdateData(dto);
        }

        #endregion

        #region Relationship

        #region Character
        /// <summary>
        /// Returns a plain dictionary of clones, not the CharacterTable. CharacterRepository.Table
        /// is the live table, where writes change the stored records.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Dictionary<CharacterID, CharacterDTO> GetCharacterDatas()
        {
            return _characterRepository.GetData();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public CharacterDTO GetCharacterData(CharacterID characterID)
        {
            return _characterRepository.GetData(characterID);
        }

        /// <summary>
        /// Replaces the entry in place inside the CharacterTable, so the table type survives. The
        /// stored object is a clone and shares no mutable state with dto except the SectorID
        /// delegate.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateCharacterData(CharacterDTO dto)
        {
            _characterRepository.UpdateData(dto);
        }

        #endregion

        #region Subheroine

        /// <summary>
        /// The copy comes from the explicit IDTO&lt;SubHeroineID&gt;.Clone, which is the one the
        /// keyed repository uses. An ID with no entry gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public SubHeroineDTO GetSubHeroineData(SubHeroineID subHeroineID)
        {
            return _subHeroineRepository.GetData(subHeroineID);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateSubHeroineData(SubHeroineDTO dto)
        {
            _subHeroineRepository.UpdateData(dto);
        }
        #endregion

        #region Npc

        /// <summary>
        /// The clone has its own Datas dictionary, so edits to its mission states persist only
        /// through UpdateNpcData.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public NpcDTO GetNpcData(NpcID npcID)
        {
            return _npcRepository.GetData(npcID);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateNpcData(NpcDTO dto)
        {
            _npcRepository.UpdateData(dto);
        }
        #endregion

        #endregion

        #region MiniGame

        #region Manage
        /// <summary>
        /// The clone's RandomSetMiniGameIDs is a new list. UpdateMiniGameManageData stores the
        /// given object as it is, without copying.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public MiniGameManageDTO GetMiniGameManageData()
        {
            return _miniGameManageRepository.GetData();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateMiniGameManageData(MiniGameManageDTO dto)
        {
            _miniGameManageRepository.UpdateData(dto);
        }
        #endregion

        #region Info
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Dictionary<MiniGameID, MiniGameDTO> GetMiniGameDatas()
        {
            return _miniGameRepository.GetData();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public MiniGameDTO GetMiniGameData(MiniGameID id)
        {
            return _miniGameRepository.GetData(id);
        }

        /// <summary>
        /// Keyed by dto.ID, which is the same field that the JSON-ignored MiniGameID property sets.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateMiniGameData(MiniGameDTO dto)
        {
            _miniGameRepository.UpdateData(dto);
        }
        #endregion

        #endregion

        #region Mission

        #region Event
        /// <summary>
        /// Snapshot of every event record. It can be iterated or changed freely; a change persists
        /// only through UpdateEventData, one entry at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Dictionary<EventID, EventDTO> GetEventDatas()
        {
            return _eventRepository.GetData();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public EventDTO GetEventData(EventID eventID)
        {
            return _eventRepository.GetData(eventID);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateEventData(EventDTO dto)
        {
            _eventRepository.UpdateData(dto);
        }

        #endregion

        #region Date

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public DateDTO GetDateData(DateID dateID)
        {
            return _dateRepository.GetData(dateID);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateDateData(DateDTO dto)
        {
            _dateRepository.UpdateData(dto);
        }
        #endregion

        #region Mission
        /// <summary>
        /// Snapshot of every mission. Each clone has its own Datas dictionary and Properties list,
        /// but the objects inside Properties are shared.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Dictionary<MissionID, MissionDTO> GetMissionDatas()
        {
            return _missionRepository.GetData();
        }

        /// <summary>
        /// Also used by the MissionDTO(MissionID) constructor, which copies this clone's fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public MissionDTO GetMissionData(MissionID missionID)
        {
            return _missionRepository.GetData(missionID);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateMissionData(MissionDTO dto)
        {
            _missionRepository.UpdateData(dto);
        }
        #endregion

        #endregion

        #region Item

        /// <summary>
        /// Returns copies of the held counts, one entry for every ItemID.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Dictionary<ItemID, ItemDTO> GetItemDatas()
        {
            return _itemRepository.GetData();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public ItemDTO GetItemData(ItemID id)
        {
            return _itemRepository.GetData(id);
        }

        /// <summary>
        /// Replaces the whole record. To add one held item, read the record, raise IHave (for
        /// example from 2 to 3) and pass it back.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateItemData(ItemDTO dto)
        {
            _itemRepository.UpdateData(dto);
        }

        #endregion

        #region Skill

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Dictionary<SkillID, SkillDTO> GetSkillDatas()
        {
            return _skillRepository.GetData();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public SkillDTO GetSkillData(SkillID id)
        {
            return _skillRepository.GetData(id);
        }

        /// <summary>
        /// Learned is not saved and only reads and writes Level, so the Level value is what gets
        /// stored here.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateSkillData(SkillDTO dto)
        {
            _skillRepository.UpdateData(dto);
        }

        #endregion

        #region Play

        #region Fish

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Dictionary<FishID, FishingDTO> GetFishingDatas()
        {
            return _fishRepository.GetData();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public FishingDTO GetFishingData(FishID id)
        {
            return _fishRepository.GetData(id);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateFishingData(FishingDTO dto)
        {
            _fishRepository.UpdateData(dto);
        }

        #endregion

        #region Cook

        /// <summary>
        /// Returns a copy of the single cook record. UpdateCookData stores its argument itself
        /// rather than a copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public CookDTO GetCookData()
        {
            return _cookRepository.GetData();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateCookData(CookDTO dto)
        {
            _cookRepository.UpdateData(dto);
        }

        #endregion

        #region SecondCleaning

        #region Beach

        /// <summary>
        /// The copy's CleanedTrashIDs is a new list, so adding IDs to it changes nothing until it
        /// is passed to UpdateBeachCleaningData.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public BeachCleaningDTO GetBeachCleaningData()
        {
            return _beachCleaningRepository.GetData();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateBeachCleaningData(BeachCleaningDTO dto)
        {
            _beachCleaningRepository.UpdateData(dto);
        }

        #endregion

        #region Lighthouse

        /// <summary>
        /// The copy has its own CleanedSwarmIDs list but shares the transform cache and the
        /// ClearLeftObjects callback with the stored record.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public LighthouseCleaningDTO GetLighthouseCleaningData()
        {
            return _lighthouseCleaningRepository.GetData();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateLighthouseCleaningData(LighthouseCleaningDTO dto)
        {
            _lighthouseCleaningRepository.UpdateData(dto);
        }

        #endregion

        #region Shrine

        /// <summary>
        /// Both ID lists in the returned copy are new lists.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public ShrineCleaningDTO GetShrineCleaningData()
        {
            return _shrineCleaningRepository.GetData();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateShrineCleaningData(ShrineCleaningDTO dto)
        {
            _shrineCleaningRepository.UpdateData(dto);
        }

        #endregion

        #endregion

        #region Farm
        /// <summary>
        /// Returns a copy with a new AvailableFarmIDs list. A new game's list holds only Farm01.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public FarmEquipDTO GetFarmEquipData()
        {
            return _farmEquipRepository.GetData();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateFarmEquipData(FarmEquipDTO dto)
        {
            _farmEquipRepository.UpdateData(dto);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Dictionary<PlayScene.LightHouse.Backyard.FarmID, FarmDTO> GetFarmDatas()
        {
            return _farmRepository.GetData();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public FarmDTO GetFarmData(PlayScene.LightHouse.Backyard.FarmID farmID)
        {
            return _farmRepository.GetData(farmID);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void UpdateFarmData(FarmDTO dto)
        {
            _farmRepository.UpdateData(dto);
        }



        /// <summary>
        /// 즉시 작물 성장 시켜주기
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void TTT_InsetFarmCrop()
        {
            // Farm01 to Farm04 are each handled the same way. The code reads a copy, and only when
            // a crop is planted (CropID is neither None nor Max) does it set SeedDay to 0 and
            // write the copy back; editing the copy alone would not reach the repository. Plots
            // without a crop are left untouched.
            FarmDTO farmDTO1 = GetFarmData(PlayScene.LightHouse.Backyard.FarmID.Farm01);

            if(farmDTO1.CropID != ItemID.None && farmDTO1.CropID != ItemID.Max)
            {
                farmDTO1.SeedDay = 0;

                UpdateFarmData(farmDTO1);
            }
            


            // Second plot: same check and same reset.
            FarmDTO farmDTO2 = GetFarmData(PlayScene.LightHouse.Backyard.FarmID.Farm02);

            if (farmDTO2.CropID != ItemID.None && farmDTO2.CropID != ItemID.Max)
            {
                farmDTO2.SeedDay = 0;



                UpdateFarmData(farmDTO2);
            }
            


            FarmDTO farmDTO3 = GetFarmData(PlayScene.LightHouse.Backyard.FarmID.Farm03);

            if (farmDTO3.CropID != ItemID.None && farmDTO3.CropID != ItemID.Max)
            {
                farmDTO3.SeedDay = 0;



                UpdateFarmData(farmDTO3);
            }
            


            FarmDTO farmDTO4 = GetFarmData(PlayScene.LightHouse.Backyard.FarmID.Farm04);

            if (farmDTO4.CropID != ItemID.None && farmDTO4.CropID != ItemID.Max)
            {
                farmDTO4.SeedDay = 0;



                UpdateFarmData(farmDTO4);
            }
            
        }

        #endregion



        #endregion
    }
}
