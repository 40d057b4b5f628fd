using System.IO;
using Cysharp.Threading.Tasks;
using Newtonsoft.Json;
using Obmelia.PlayScene;
using UnityEngine;

namespace Obmelia.PlayScene.CommonUI
{
    // Keeps the player's account (name) in a local file.
    public static class AccountLocalSavable
    {
        public const string FileName = "Account.json";

        static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        public static async UniTask SaveAsync(DataManager.AccountData account)
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(account));
            await UniTask.CompletedTask;
        }

        // Reads the saved account into DataManager.Account
        public static void Load()
        {
            if (File.Exists(FilePath)) JsonConvert.PopulateObject(File.ReadAllText(FilePath), DataManager.Account);
        }
    }

    public static class AdvPersonaLocalizeKeys
    {
        // The name used when the player leaves the field empty
        public const string NAME = "Player";
    }

    // Keeps the user properties the game reports.
    public static class Analytics
    {
        public static string UserName { get; private set; }

        public static void SetUserName(string name) => UserName = name;
    }
}
