/*
 * Binds the game's platform, achievement and save-file interfaces to the Steamworks client.
 * Connect initialises the Steam client with AppId and then makes sure the local save folder
 * exists. Achievement calls map onto Steam user stats, and save calls read and write through Data,
 * whose folder is also LocalSaveDirectory. Disconnect shuts the client down.
 */
using System;
using System.IO;
using Cysharp.Threading.Tasks;
using Steamworks;
using Obmelia.Common;
using UnityEngine;

namespace Obmelia.Platform
{
    public class SteamPlatform: IPlatform, IPlatformAchievement, IPlatformSaveFileRepository
    {
        public const uint AppId = 0u;
        public bool IsLoggedOn => SteamClient.IsValid;
        public string LocalSaveDirectory => Data.Folder;
        public async UniTask Connect()
        {
            await SteamClient.InitAsync(AppId);
            SyncSaveFiles();
        }

        public void Disconnect()
        {
            SteamClient.Shutdown();
        }

        public bool AddAchievementValue<T>(string name, T value)
        {
            // The value goes to Steam as a float, and Convert.ToSingle throws if T cannot be
            // converted.
            return SteamUserStats.AddStat(name, Convert.ToSingle(value));
        }

        public bool SetAchievementValue<T>(string name, T value)
        {
            // The stat is written as an int, so a value of 2.6 becomes 3 because Convert.ToInt32
            // rounds to the nearest whole number.
            return SteamUserStats.SetStat(name, Convert.ToInt32(value));
        }

        public T GetAchievementValue<T>(string name)
        {
            // The stat is read as a float and converted to T. For an int T the value is rounded
            // half to even, so 2.5 becomes 2.
            return (T)Convert.ChangeType(SteamUserStats.GetStatFloat(name), typeof(T));
        }
        
        public bool UnlockAchievement(string name)
        {
            var result = SteamUserStats.SetAchievement(name);
            // Commits the change at once. EarnAchievement below sets the achievement without this
            // step.
            SteamUserStats.StoreStats();
            return result;
        }

        public bool EarnAchievement(string name)
        {
            return SteamUserStats.SetAchievement(name);
        }
        
        public bool ResetAllAchievement()
        {
            // Passing true resets achievements as well as stats.
            return SteamUserStats.ResetAll(true);
        }

        public bool Save(string fileName, string contents)
        {
            return Data.Write(fileName, contents);
        }
        public void LocalSave(string fileName, string contents)
        {
            Data.Write(fileName, contents);
        }
        
        public string Load(string fileName)
        {
            var result = Data.Read(fileName);
            var resultData = FindSaveFilePath(fileName);
            // Returns the contents when Data.Read gives non-null. Otherwise it returns the file's
            // path if that path exists, or "" if it does not.
            return result != null ? result : resultData; 
        }

        public bool SyncSaveFiles()
        {
            bool ret = true;
            // Combining the folder with "" yields the folder itself, so an empty result means the
            // folder is missing and is then created.
            var pathList = FindSaveFilePath("");
            if (pathList == "") ret = Directory.CreateDirectory(LocalSaveDirectory).Exists;
            return ret;
        }

        // The path of a save file (or of the save folder for ""), "" if it does not exist
        public string FindSaveFilePath(string fileName)
        {
            var path = Path.Combine(LocalSaveDirectory, fileName);
            return File.Exists(path) || Directory.Exists(path) ? path : "";
        }
    }
}
