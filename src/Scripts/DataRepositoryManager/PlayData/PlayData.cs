/*
 * Holds one session's play state: instance fields for the map, item and event lists and the
 * heroine data, plus static tables (skill effects, the fishing count) that every PlayData shares.
 * A changed skill reaches its listeners through SkillEffect.Apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CysharpExtension;

namespace Obmelia.PlayScene
{
    // The running play data: heroines (kept in the save data), map, item, event and skill data.
    public partial class PlayData
    {
        /// <summary>
        /// Each read goes through PlayManager, so it returns whatever play data that manager holds
        /// at that moment.
        /// </summary>
        public static PlayData I => PlayManager.PlayData;

        public readonly HeroinePlayData HeroineData = new();
        public readonly TakanePlayData TakaneData = new();

        // how often each character pattern was used (patterns used less are picked first)
        public readonly CountTable<CharacterPatternID> CharacterPatternAllocation = new();

        /// <summary>
        /// Built once when the type loads, with one SkillEffect per SkillID value. Two SkillID
        /// members with the same number would make ToDictionary throw here.
        /// </summary>
        public static readonly Dictionary<SkillID, SkillEffect> Skills =
            ((SkillID[])Enum.GetValues(typeof(SkillID))).ToDictionary(id => id, id => new SkillEffect(id));

        /// <summary>
        /// Static, so a new PlayData does not reset it; it only changes where code assigns it.
        /// </summary>
        public static int TodayClearFishingCount;

        public MapID CurrentMap = MapID.Home;
        public List<ItemEntry> ItemData = new();
        public List<EventEntry> EventData = new();

        public class HeroinePlayData
        {
            public CharacterTable Characters => DataRepositoryManager.Instance._characterRepository.Table;
        }

        public class TakanePlayData
        {
            public CharacterSectorID CurrentSectorID;
        }

        public class CountTable<K> : Dictionary<K, int> where K : Enum
        {
            public CountTable()
            {
                // Seeds every member of K with 0, so the indexer can count any key without a
                // KeyNotFoundException.
                foreach (K key in Enum.GetValues(typeof(K))) this[key] = 0;
            }

            /// <summary>
            /// Still returns 0 for a key that was removed after construction.
            /// </summary>
            public int LookUp(K key) => TryGetValue(key, out var count) ? count : 0;
        }

        public class ItemEntry
        {
            public ItemID ItemID;
            public int Amount;
        }

        public class EventEntry
        {
            public EventID EventID;
            public EventState EventState;
        }

        // a skill's current effect; listeners are told when it is applied
        public class SkillEffect
        {
            public readonly SkillID SkillID;
            public float CurrentEffect;
            public event Action<SkillID> OnEffectApply;

            public SkillEffect(SkillID skillID) => SkillID = skillID;

            public void Apply(float effect)
            {
                // Stored before the event fires, so a listener that reads CurrentEffect sees the
                // new value.
                CurrentEffect = effect;
                OnEffectApply?.Invoke(SkillID);
            }
        }
    }
}
