/*
 * Holds each mission's state, completion day, integer data map and heroine link, keyed by
 * MissionID, plus helpers that read other repositories through the manager singleton. The
 * MissionDTO(MissionID) constructor takes a copy of the stored mission; GetCharacterID and
 * GetHalfBody build on that copy, and AddFavor writes favour back to the character repository.
 * Properties holds scene objects that are never saved; Clone copies the list but shares the
 * objects in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Obmelia
{
    public partial class MissionDTO : IDTO<MissionID>
    {
        public MissionID id;
        public MissionState State;
        public int CompleteDay = 0;
        public Dictionary<int, int> Datas = new();
        public CharacterID CharacterID = CharacterID.None;
        public int _relatedSubjectId = 0;
        public string _missionName = "";

        // scene-side data, not saved
        [JsonIgnore] public List<object> Properties = new();

        public MissionDTO() { }

        // a capture of the stored mission
        public MissionDTO(MissionID missionID)
        {
            // GetMissionData already returns a clone, so the captured Datas and Properties belong
            // to this capture alone. An unknown ID logs an error there and leaves a blank mission
            // with only the id set.
            var stored = DataRepositoryManager.Instance.GetMissionData(missionID);
            if (stored == null) { id = missionID; return; }
            id = stored.id; State = stored.State; CompleteDay = stored.CompleteDay; Datas = stored.Datas;
            CharacterID = stored.CharacterID; _relatedSubjectId = stored._relatedSubjectId; _missionName = stored._missionName;
            Properties = stored.Properties;
        }

        [JsonIgnore] public MissionID _missionId => id;

        [JsonIgnore]
        public MissionState MissionState
        {
            get => State;
            set => State = value;
        }

        [JsonIgnore]
        public bool _isCleared
        {
            get => State is MissionState.Clear or MissionState.Completed or MissionState.Rewarded;
            // When SetStepCleared returns false, setting true moves State to Clear and setting
            // false moves it to Activated. For example, a Rewarded mission set to false becomes
            // Activated, after which the getter reads false.
            set { if (!SetStepCleared(value)) State = value ? MissionState.Clear : MissionState.Activated; }
        }

        /// <summary>
        /// Builds a fresh capture on each call, so it reads the currently stored mission. An
        /// unknown ID gives CharacterID.None from the field default.
        /// </summary>
        public CharacterID GetCharacterID(MissionID missionID) => new MissionDTO(missionID).CharacterID;
        public string GetHalfBody(MissionID missionID) => $"{GetCharacterID(missionID)}@ms_1@0@0";

        public void AddProperty<P>(P property) => Properties.Add(property);

        // a mission has one stage here: the current one is itself
        public MissionDTO GetCurMission() => this;

        // favour for the mission's heroine
        public void AddFavor(int amount)
        {
            // Works on a copy. Favor is Affection, so amount is added (for example 10 plus 5 gives
            // 15) and the copy is written back. A null result for an unknown ID changes nothing.
            var character = DataRepositoryManager.Instance.GetCharacterData(CharacterID);
            if (character == null) return;
            character.Favor += amount;
            DataRepositoryManager.Instance.UpdateCharacterData(character);
        }

        public bool GetProperty<P>(int index, out P property)
        {
            // OfType keeps only the non-null items of type P, and index counts within them. For
            // example, with Properties [1, "a", 2] and P as int, index 1 gives 2; index 2 or -1
            // returns false with default.
            var found = Properties.OfType<P>().ToList();
            property = index >= 0 && index < found.Count ? found[index] : default;
            return index >= 0 && index < found.Count;
        }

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
            dto.CharacterID = CharacterID;
            dto._relatedSubjectId = _relatedSubjectId;
            dto._missionName = _missionName;
            dto.Properties = new(Properties);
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
