using Cysharp.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sirenix.Utilities;
using System.IO;
using UnityEngine;

namespace Obmelia
{
    public static class SaveManager
    {
        public static readonly string SaveFileFormat = "Savefile{0}.json";
        public const int MaxSlotID = 30;

        static SaveManager() => DelegateManager.BackToTitle += OnBackToTitle;

        public static async UniTask Init() => await UniTask.CompletedTask;

        public static bool Save(int saveSlotID) => SaveData(saveSlotID);

        public static bool SaveData(int saveSlotID) => true;

        public static JObject LoadSaveData(int saveSlotID)
        {
            JObject saveData = null;

            string savedDataJson = File.ReadAllText(string.Format(SaveFileFormat, saveSlotID));
            if (string.IsNullOrEmpty(savedDataJson))
            {
                Debug.LogError("파일 읽기를 실패하였습니다.");
                return null;
            }

            saveData = JsonConvert.DeserializeObject(savedDataJson) as JObject;

            return saveData;
        }

        public static SaveSlotData GetSaveSlotData(int saveSlotID) => null;

        public static void OnBackToTitle()
        {
            PlayManager.IsRunningGame = false;
            EffectManager.Inst.InitGeneralVFX();
            UIManager.Inst.GetUI<UIRecord>(UIName.UIRecord).ClearUIRecord();
        }
    }
}
