// Stand-in for Facepunch.Steamworks: an in-memory Steam client keeping achievements and stats (no licence or ownership check happens here).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Steamworks
{
    public static class SteamClient
    {
        public static bool IsValid { get; private set; }
        public static uint AppId { get; private set; }

        public static void Init(uint appid, bool asyncCallbacks = true) { AppId = appid; IsValid = true; }
        public static Task InitAsync(uint appid) { Init(appid); return Task.CompletedTask; }
        public static void Shutdown() => IsValid = false;
    }

    // Stats and achievements live for the process (like Steam's servers); every call needs an initialised client.
    public static class SteamUserStats
    {
        static readonly Dictionary<string, float> _stats = new();
        static readonly HashSet<string> _achieved = new();
        static SteamUserStats() => UnityEngine.FrameLoop.Resetting += () => { _stats.Clear(); _achieved.Clear(); };

        public static IEnumerable<Data.Achievement> Achievements => _achieved.Select(a => new Data.Achievement(a, true));

        public static bool SetAchievement(string name)
        {
            if (!SteamClient.IsValid || string.IsNullOrEmpty(name)) return false;
            _achieved.Add(name);
            return true;
        }

        public static bool SetStat(string name, int value) => Set(name, value);
        public static bool AddStat(string name, float amount) => Set(name, GetStatFloat(name) + amount);
        public static float GetStatFloat(string name) => _stats.TryGetValue(name, out var v) ? v : 0f;
        public static bool StoreStats() => SteamClient.IsValid;

        public static bool ResetAll(bool includeAchievements)
        {
            if (!SteamClient.IsValid) return false;
            _stats.Clear();
            if (includeAchievements) _achieved.Clear();
            return true;
        }

        static bool Set(string name, float value)
        {
            if (!SteamClient.IsValid || string.IsNullOrEmpty(name)) return false;
            _stats[name] = value;
            return true;
        }
    }
}

namespace Steamworks.Data
{
    public readonly struct Achievement
    {
        public string Identifier { get; }
        public bool State { get; }
        public Achievement(string identifier, bool state) { Identifier = identifier; State = state; }
    }
}

namespace Facepunch.Steamworks
{
    // Namespace of the older Facepunch API, still imported by some game files; nothing in it is called.
    public static class Client { }
}
