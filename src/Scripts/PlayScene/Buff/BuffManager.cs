/*
 * Buffs keyed by BuffID: the manager builds one BuffBase for each ID, matched by class name, and
 * other systems read a buff's total with Value and change it through Add and Remove, each naming a
 * buffer. The interfaces give the same string-keyed shape, with a per-type variant for subtyped
 * buffs; ToTerm turns a localize key into text.
 */
using System;
using System.Collections.Generic;
using Obmelia.PlayScene.Buff;

namespace Obmelia
{
    /// <summary>
    /// Each member must match a BuffBase subclass name exactly, since the constructor parses the
    /// class name into this enum.
    /// </summary>
    public enum BuffID
    {
        CookSuccessProbability, DailyGetGold, FarmGetAmountIncrease, FishFightTimeIncrease, FishSellPriceIncrease,
        HeroineGiftFavor, HeroineMaxGiftCount, HeroineTalkFavorIncrease, HeroineTalkVitalityIncrease, HotelWorkGoldIncrease,
        HotelWorkUseVitalityIncrease, HouseWorkGoldIncrease, HouseWorkTimeIncrease, IncreaseMaxVitality, IrochiProbIncrease,
        MaxAPIncrease, NapSleepVitalityIncrease,
    }
}

namespace Obmelia.UI.LocalizingText
{
    public static class TermExtensions
    {
        // The text of a localize key in the current language
        public static string ToTerm(this string key) => LocalizeManager.LocalizeText(key);
    }
}

namespace Obmelia.PlayScene.Buff
{
    public interface IBuff
    {
        string Name { get; }
        int Value { get; }
        bool Add(string buffer, int value);
        bool Remove(string buffer);
    }

    public interface ISubTypeBuff
    {
        string Name(int type);
        int Value(int type);
        bool Add(string buffer, SubTypeBuffData data);
        bool Remove(string buffer);
    }

    // The buffs that skills (the buffers) put on the numbers of other systems; each buff sums its buffers' values
    public partial class BuffManager
    {
        /// <summary>
        /// One shared manager, built when the class is first used.
        /// </summary>
        public static BuffManager Instance { get; } = new();

        public readonly Dictionary<BuffID, BuffBase> _buffs = new();

        public BuffManager()
        {
            BuffBase[] buffs =
            {
                new CookSuccessProbability(), new DailyGetGold(), new FarmGetAmountIncrease(), new FishFightTimeIncrease(), new FishSellPriceIncrease(),
                new HeroineGiftFavor(), new HeroineMaxGiftCount(), new HeroineTalkFavorIncrease(), new HeroineTalkVitalityIncrease(), new HotelWorkGoldIncrease(),
                new HotelWorkUseVitalityIncrease(), new HouseWorkGoldIncrease(), new HouseWorkTimeIncrease(), new IrochiProbIncrease(), new NapSleepVitalityIncrease(),
                new IncreaseMaxVitality(), new MaxAPIncrease(),
            };
            foreach (var buff in buffs)
            {
                // A class with no same-named member makes Enum.Parse throw; the array's order does
                // not matter, as entries are keyed by the parsed ID.
                var id = Enum.Parse<BuffID>(buff.GetType().Name);
                buff.Init(id);
                _buffs[id] = buff;
            }
        }

        /// <summary>
        /// Unregistered IDs read as 0, so callers need no lookup check.
        /// </summary>
        public int Value(BuffID id) => _buffs.TryGetValue(id, out var buff) ? buff.Value : 0;

        /// <summary>
        /// False when the ID is unknown or the buff refuses the buffer.
        /// </summary>
        public bool Add(BuffID id, string buffer, int value) => _buffs.TryGetValue(id, out var buff) && buff.Add(buffer, value);

        public bool Remove(BuffID id, string buffer) => _buffs.TryGetValue(id, out var buff) && buff.Remove(buffer);

        // A new play starts without buffs; the learned skills add theirs again
        public void Clear()
        {
            foreach (var buff in _buffs.Values)
                foreach (var buffer in buff.Buffers) buff.Remove(buffer);
        }
    }
}
