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
        public string LocalSaveDirectory { get; } = ObmeliaConst.ROOTDIRECTORY + "\\Saves";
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
            return SteamUserStats.AddStat(name, (float)(object)value);
        }

        public bool SetAchievementValue<T>(string name, T value)
        {
            return SteamUserStats.SetStat(name, (int)(object)value);
        }

        public T GetAchievementValue<T>(string name)
        {
            return (T)(object)SteamUserStats.GetStatFloat(name);
        }
        
        public bool UnlockAchievement(string name)
        {
            var result = SteamUserStats.SetAchievement(name);
            SteamUserStats.StoreStats();
            return result;
        }

        public bool EarnAchievement(string name)
        {
            return SteamUserStats.SetAchievement(name);
        }
        
        public bool ResetAllAchievement()
        {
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
            return result != null ? result : resultData; 
        }

        public bool SyncSaveFiles()
        {
            bool ret = true;
            var pathList = FindSaveFilePath("");
            return ret;
        }

        public string FindSaveFilePath(string fileName)
        {
            return "";
        }
    }
}
