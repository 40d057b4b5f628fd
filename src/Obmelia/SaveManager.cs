/*
 * Saves and loads numbered slots as JSON text through PlatformConnector, and reads a slot's
 * summary for a slot list. SaveData takes the JSON of all repositories from DataRepositoryManager,
 * copies its save time back and writes it compactly. SaveAccess and SaveFlags edit the play data
 * by reading a DTO, changing it and writing it back with the matching Update call.
 */
using Cysharp.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sirenix.Utilities;
using System.IO;
using UnityEngine;

namespace Obmelia
{
    public static partial class SaveManager
    {
        /// <summary>
        /// Slot 3 maps to "Savefile3.json". MaxSlotID is not checked by these methods.
        /// </summary>
        public static readonly string SaveFileFormat = "Savefile{0}.json";
        public const int MaxSlotID = 30;

        /// <summary>
        /// A static constructor runs on the first use of SaveManager, so OnBackToTitle is hooked
        /// only once the class has been touched.
        /// </summary>
        static SaveManager() => DelegateManager.BackToTitle += OnBackToTitle;

        public static async UniTask Init() => await UniTask.CompletedTask;

        public static bool Save(int saveSlotID) => SaveData(saveSlotID);

        public static bool SaveData(int saveSlotID)
        {
            var json = DataRepositoryManager.Instance.GetRepositoryDataToSave();
            DataRepositoryManager.Instance.SaveTime = (System.DateTime)json[DataRepositoryManager.DataKey.SaveTime];
            return PlatformConnector.Save(string.Format(SaveFileFormat, saveSlotID), json.ToString(Formatting.None));
        }

        public static JObject LoadSaveData(int saveSlotID)
        {
            JObject saveData = null;

            string savedDataJson = PlatformConnector.Load(string.Format(SaveFileFormat, saveSlotID));
            // An empty or missing file is logged and gives null.
            if (string.IsNullOrEmpty(savedDataJson))
            {
                Debug.LogError("파일 읽기를 실패하였습니다.");
                return null;
            }

            // A top-level JSON value that is not an object gives null through the as cast.
            saveData = JsonConvert.DeserializeObject(savedDataJson) as JObject;

            return saveData;
        }

        public static SaveSlotData GetSaveSlotData(int saveSlotID)
        {
            // a slot with no file is empty (the load list's slot shows its empty panel): only a saved slot is read
            var savedDataJson = PlatformConnector.Load(string.Format(SaveFileFormat, saveSlotID));
            if (string.IsNullOrEmpty(savedDataJson)) return null;
            var json = JsonConvert.DeserializeObject(savedDataJson) as JObject;
            if (json == null) return null;
            var player = RepositoryJson.Read<PlayerDTO>(json[DataRepositoryManager.DataKey.PlayerData]);
            var time = RepositoryJson.Read<TimeDTO>(json[DataRepositoryManager.DataKey.TimeData]);
            var costs = RepositoryJson.Read<System.Collections.Generic.Dictionary<CostID, CostDTO>>(json[DataRepositoryManager.DataKey.CostData]);
            // If a part of the data is missing, the summary gets a null name, day 0 or gold 0.
            return new SaveSlotData
            {
                SlotID = saveSlotID,
                Name = player?.Name,
                SaveTime = (System.DateTime)json[DataRepositoryManager.DataKey.SaveTime],
                Day = time?.Day ?? 0,
                Gold = costs != null && costs.TryGetValue(CostID.Gold, out var gold) ? gold.Amount : 0,
            };
        }

        // the play data's gift and item helpers
        public static readonly SaveAccess Instance = new();

        // one-shot story scene flags, kept in the player data
        public static readonly SaveFlags StorySceneFlag = new();

        public static void OnBackToTitle()
        {
            // The game is marked stopped, then pools are made for any effects still lacking one,
            // then the record UI is cleared.
            PlayManager.IsRunningGame = false;
            EffectManager.Inst.InitGeneralVFX();
            UIManager.Inst.GetUI<UIRecord>(UIName.UIRecord).ClearUIRecord();
        }
    }

    public class SaveAccess
    {
        public static DataRepositoryManager Data => DataRepositoryManager.Instance;

        public int GetFavor(CharacterID characterID) => Data.GetCharacterData(characterID)?.Favor ?? 0;

        public void AddFavor(CharacterID characterID, ItemID itemID)
        {
            var dto = Data.GetCharacterData(characterID);
            if (dto == null) return;
            // A FavorLimit above 0 caps the total: Favor 90 plus a gift value of 20 with limit 100
            // gives 100. A limit of 0 or less means no cap.
            dto.Favor += BattleScene.ItemInfoList.Instance.GetData(itemID)._favorValue;
            if (dto.FavorLimit > 0) dto.Favor = Mathf.Min(dto.Favor, dto.FavorLimit);
            Data.UpdateCharacterData(dto);
        }

        public void ConsumeItemCount(ItemID itemID, int count = 1)
        {
            var dto = Data.GetItemData(itemID);
            if (dto == null) return;
            // The count never drops below 0: 2 owned minus 5 gives 0.
            dto.IHave = Mathf.Max(0, dto.IHave - count);
            Data.UpdateItemData(dto);
        }
    }

    public class SaveFlags
    {
        public bool GetFlag(int flagID) => DataRepositoryManager.Instance.GetPlayerData().StorySceneFlags.Contains(flagID);

        public void SetFlag(int flagID, bool value)
        {
            var dto = DataRepositoryManager.Instance.GetPlayerData();
            // Removing first means that setting true keeps a single entry rather than adding the
            // ID again.
            dto.StorySceneFlags.Remove(flagID);
            if (value) dto.StorySceneFlags.Add(flagID);
            DataRepositoryManager.Instance.UpdatePlayerData(dto);
        }
    }
}
