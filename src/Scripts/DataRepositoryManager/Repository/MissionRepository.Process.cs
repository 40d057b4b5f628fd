using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obmelia
{
    // A mission's step count (saved), and the mini-game or spots it sends the player to (this session)
    public partial class MissionDTO
    {
        public const int ProcessKey = -1;

        [JsonIgnore] public MiniGameDTO miniGameDTO;
        [JsonIgnore] public SpotID? SpotID;
        [JsonIgnore] public readonly List<SpotDTO> SpotDTOs = new();

        [JsonIgnore] public MissionID MissionID => id;

        [JsonIgnore]
        public int MissionProcess
        {
            get => (DataRepositoryManager.Instance.GetMissionData(id)?.Datas ?? Datas).TryGetValue(ProcessKey, out var value) ? value : 0;
            set
            {
                Datas[ProcessKey] = value;
                var stored = DataRepositoryManager.Instance.GetMissionData(id);
                if (stored == null) return;
                stored.Datas[ProcessKey] = value;
                DataRepositoryManager.Instance.UpdateMissionData(stored);
            }
        }

        // a mission done before repeats with the fixed level (one mini-game)
        public bool IsOverrideLevelConfig() => (DataRepositoryManager.Instance.GetMissionData(id)?.CompleteDay ?? CompleteDay) > 0;

        // the mini-game the mission sent the player to, else the one cleared last
        public MiniGameDTO GetMiniGameDTO() => miniGameDTO ?? new MiniGameDTO { id = PlayScene.UI.EventUtil.LastClearedMiniGame };

        public SpotDTO GetSpotDTO(MissionID missionID, SpotID spotID) =>
            SpotDTOs.Find(s => s.id == spotID) ?? DataRepositoryManager.Instance.GetSpotData(spotID) ?? new SpotDTO { id = spotID };

        public void AddSpotDTO(SpotDTO spotDTO)
        {
            SpotDTOs.RemoveAll(s => s.id == spotDTO.id);
            SpotDTOs.Add(spotDTO);
        }
    }
}
