/*
 * Keeps the Asami event and memory flags as PlayerPrefs ints, one key per property, through a
 * single shared SaveData object.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Tuning.Character.Enemy
{
    // The option save data the Asami room events write: which of her events were seen and which memories are open (kept in PlayerPrefs)
    public static class Option
    {
        public static readonly OptionSaveData SaveData = new();

        public class OptionSaveData
        {
            public readonly AsamiEventFlags SaveAsamiEvent = new();
            public readonly MemoryStatus SaveMemoryStatus = new();
        }

        public abstract class Flags
        {
            /// <summary>
            /// CallerMemberName supplies the calling property's name, so IsOpenAsamiMemory01 reads
            /// the key Option.IsOpenAsamiMemory01; an unset key reads 0, hence false.
            /// </summary>
            protected static bool Get([CallerMemberName] string key = null) => PlayerPrefs.GetInt("Option." + key) == 1;
            /// <summary>
            /// Stores 1 or 0; renaming a property moves it to a new key and drops its stored value.
            /// </summary>
            protected static void Set(bool value, [CallerMemberName] string key = null) => PlayerPrefs.SetInt("Option." + key, value ? 1 : 0);
        }

        /// <summary>
        /// Both flag classes share the Option. prefix, so property names must stay distinct across
        /// them.
        /// </summary>
        public class AsamiEventFlags : Flags
        {
            public bool IsGalaxyStarStartEvent { get => Get(); set => Set(value); }
            public bool IsGalaxyStarEndEvent { get => Get(); set => Set(value); }
            public bool IsSapceShipStartEvent { get => Get(); set => Set(value); }
            public bool IsSapceShipEndEvent { get => Get(); set => Set(value); }
            public bool IsInfinityRyuTouSasSway { get => Get(); set => Set(value); }
            public bool IsAsamiRabbitEvent1 { get => Get(); set => Set(value); }
        }

        public class MemoryStatus : Flags
        {
            public bool IsOpenAsamiMemory01 { get => Get(); set => Set(value); }
            public bool IsOpenBackYardMemory1 { get => Get(); set => Set(value); }
        }
    }
}
