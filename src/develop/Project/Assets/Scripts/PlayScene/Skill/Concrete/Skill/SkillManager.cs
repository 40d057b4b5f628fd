/*
 * Builds the skill tree's master data from a static table, then learns and activates skills.
 * SkillDataLoader turns each family in Table into SkillData entries chained parent to child,
 * rooted at Skill1. SkillManager.Learn pays a skill's gold price and calls Activate. Activate
 * creates the skill object by reflection from its id, activates it, and adds any buff or cost
 * limit listed for that id. ApplyPlayData replays Activate for the learned skills in the save
 * data. Learn reads SkillDataLoader.Data, which is filled only by LoadAsync, and Init is what
 * calls LoadAsync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene.Buff;
using Obmelia.PlayScene.Skill;
using UnityEngine;

namespace Obmelia.PlayScene
{
    /// <summary>
    /// Skill1, the root, gets no Tab in LoadAsync, so it keeps the default, Player.
    /// </summary>
    public enum SkillTabID
    {
        Player, Work, Fishing, Heroine,
    }

    // The master data of the skill tree: the tab, the price and the slot each skill hangs from
    public class SkillData
    {
        public SkillID ID;
        public SkillTabID Tab;
        public int NeedPrice;
        public SkillID Parent;
        public Sprite Image;

        /// <summary>
        /// Both texts come from the skill object when it gives a non-empty one; otherwise they come
        /// from a localized key such as SKILL_Runner1_NAME.
        /// </summary>
        public string NameToString() => Text(s => s.Name, "NAME");
        public string DescriptionToString() => Text(s => s.Description, "DESCRIPTION");

        /// <summary>
        /// Builds a fresh skill through Create on every call. An id with no matching concrete class
        /// falls back to the localized key.
        /// </summary>
        string Text(Func<SkillBase, string> read, string kind)
        {
            var skill = SkillManager.Create(ID);
            var text = skill != null ? read(skill) : null;
            return string.IsNullOrEmpty(text) ? LocalizeManager.LocalizeText($"SKILL_{ID}_{kind}") : text;
        }
    }

    public static class SkillDataLoader
    {
        public class SkillDataTable
        {
            /// <summary>
            /// One entry per skill id; writing the same id again replaces the earlier entry.
            /// </summary>
            public readonly Dictionary<SkillID, SkillData> ID2Data = new();
        }

        // tab, then each family's skills in level order with their prices
        public static readonly (SkillTabID tab, (SkillID id, int price)[] family)[] Table =
        {
            (SkillTabID.Player, new[] { (SkillID.Runner1, 50), (SkillID.Runner2, 100), (SkillID.Runner3, 200) }),
            (SkillTabID.Player, new[] { (SkillID.PushUp1, 100), (SkillID.PushUp2, 200), (SkillID.PushUp3, 400) }),
            (SkillTabID.Player, new[] { (SkillID.Bedding1, 80), (SkillID.Bedding2, 160), (SkillID.Bedding3, 320), (SkillID.Bedding4, 640) }),
            (SkillTabID.Player, new[] { (SkillID.HealthyBody, 300) }),
            (SkillTabID.Player, new[] { (SkillID.EffectiveNap, 200) }),
            (SkillTabID.Work, new[] { (SkillID.HouseWorkTimeIncrease1, 100), (SkillID.HouseWorkTimeIncrease2, 200), (SkillID.HouseWorkTimeIncrease3, 300), (SkillID.HouseWorkTimeIncrease4, 400), (SkillID.HouseWorkTimeIncrease5, 500) }),
            (SkillTabID.Work, new[] { (SkillID.HouseWorkGoldIncrease1, 150), (SkillID.HouseWorkGoldIncrease2, 300), (SkillID.HouseWorkGoldIncrease3, 600) }),
            (SkillTabID.Work, new[] { (SkillID.Hotelier1, 200), (SkillID.Hotelier2, 400), (SkillID.Hotelier3, 800) }),
            (SkillTabID.Work, new[] { (SkillID.Invest1, 1000), (SkillID.Invest2, 2000), (SkillID.Invest3, 3000), (SkillID.Invest4, 4000) }),
            (SkillTabID.Work, new[] { (SkillID.NoHouseWorkPlayerRoom, 500), (SkillID.NoHouseWorkAsamiRoom, 500), (SkillID.NoHouseWorkSecondFloor, 500) }),
            (SkillTabID.Fishing, new[] { (SkillID.UnlockFishingSkill, 10), (SkillID.UnlockSeaFishing, 10), (SkillID.UnlockSilverFish, 50), (SkillID.UnlockDiamondFish, 50) }),
            (SkillTabID.Fishing, new[] { (SkillID.UnlockIrochi, 50), (SkillID.IrochiRadar1, 200), (SkillID.IrochiRadar2, 400), (SkillID.IrochiRadar3, 600) }),
            (SkillTabID.Fishing, new[] { (SkillID.Bait1, 100), (SkillID.Bait2, 200), (SkillID.Bait3, 300), (SkillID.Bait4, 400) }),
            (SkillTabID.Fishing, new[] { (SkillID.Dexterity1, 150), (SkillID.Dexterity2, 300), (SkillID.Dexterity3, 450) }),
            (SkillTabID.Heroine, new[] { (SkillID.Talk1, 30), (SkillID.Talk2, 50), (SkillID.Talk3, 100) }),
            (SkillTabID.Heroine, new[] { (SkillID.IncreaseAsamiFavor1, 300), (SkillID.IncreaseMioFavor1, 300), (SkillID.IncreaseTakaneFavor1, 300) }),
            (SkillTabID.Heroine, new[] { (SkillID.IncreaseAllHeroineFavor1, 500), (SkillID.IncreaseAllHeroineFavor2, 1000), (SkillID.IncreaseAllHeroineFavor3, 1500) }),
            (SkillTabID.Heroine, new[] { (SkillID.PresentPower, 400), (SkillID.PresentTwice, 800) }),
        };

        /// <summary>
        /// Null until LoadAsync runs; Learn dereferences it.
        /// </summary>
        public static SkillDataTable Data { get; private set; }

        public static UniTask LoadAsync()
        {
            // A second call keeps the table already built, so repeated Init calls do not load the
            // sprites again.
            if (Data != null) return UniTask.CompletedTask;
            var data = new SkillDataTable();
            // Skill1 is the root and is its own parent. Its NeedPrice is left at 0.
            data.ID2Data[SkillID.Skill1] = new SkillData { ID = SkillID.Skill1, Parent = SkillID.Skill1, Image = Resources.Load<Sprite>("Skill/Skill1") };
            // Each family is a chain: the first skill hangs from Skill1 and each later one from
            // the skill before it. For example, Runner2's parent is Runner1 and Runner1's parent
            // is Skill1. Sprites load from Resources under Skill/<id> and are null when no sprite
            // has that name.
            foreach (var (tab, family) in Table)
                for (int i = 0; i < family.Length; i++)
                    data.ID2Data[family[i].id] = new SkillData
                    {
                        ID = family[i].id, Tab = tab, NeedPrice = family[i].price,
                        Parent = i == 0 ? SkillID.Skill1 : family[i - 1].id,
                        Image = Resources.Load<Sprite>($"Skill/{family[i].id}"),
                    };
            // Data is set only once the whole table is filled. All the work above is synchronous,
            // so the returned task is already complete and Init's Forget loses nothing.
            Data = data;
            return UniTask.CompletedTask;
        }
    }

    // Learns the skills of the skill tree and keeps the learned ones active: each adds its effect and its buff
    public class SkillManager : OdinSingleton<SkillManager>, IInitializable, IPlayDataApply
    {
        // the buff each skill puts on other systems' numbers (the value is the skill's own constant)
        public static readonly Dictionary<SkillID, (BuffID buff, int value)> SkillBuffs = new()
        {
            { SkillID.Invest1, (BuffID.DailyGetGold, Invest1.DailyGetGold) }, { SkillID.Invest2, (BuffID.DailyGetGold, Invest2.DailyGetGold) },
            { SkillID.Invest3, (BuffID.DailyGetGold, Invest3.DailyGetGold) }, { SkillID.Invest4, (BuffID.DailyGetGold, Invest4.DailyGetGold) },
            { SkillID.HouseWorkTimeIncrease1, (BuffID.HouseWorkTimeIncrease, HouseWorkTimeIncrease1.IncreaseTimeSecond) },
            { SkillID.HouseWorkTimeIncrease2, (BuffID.HouseWorkTimeIncrease, HouseWorkTimeIncrease2.IncreaseTimeSecond) },
            { SkillID.HouseWorkTimeIncrease3, (BuffID.HouseWorkTimeIncrease, HouseWorkTimeIncrease3.IncreaseTimeSecond) },
            { SkillID.HouseWorkTimeIncrease4, (BuffID.HouseWorkTimeIncrease, HouseWorkTimeIncrease4.IncreaseTimeSecond) },
            { SkillID.HouseWorkTimeIncrease5, (BuffID.HouseWorkTimeIncrease, HouseWorkTimeIncrease5.IncreaseTimeSecond) },
            { SkillID.HouseWorkGoldIncrease1, (BuffID.HouseWorkGoldIncrease, HouseWorkGoldIncrease1.IncreaseGoldAmount) },
            { SkillID.HouseWorkGoldIncrease2, (BuffID.HouseWorkGoldIncrease, HouseWorkGoldIncrease2.IncreaseGoldAmount) },
            { SkillID.HouseWorkGoldIncrease3, (BuffID.HouseWorkGoldIncrease, HouseWorkGoldIncrease3.IncreaseGoldAmount) },
            { SkillID.Hotelier1, (BuffID.HotelWorkGoldIncrease, Hotelier1.IncreaseHotelGoldPercentage) },
            { SkillID.Hotelier2, (BuffID.HotelWorkGoldIncrease, Hotelier2.IncreaseHotelGoldPercentage) },
            { SkillID.Hotelier3, (BuffID.HotelWorkGoldIncrease, Hotelier3.IncreaseHotelGoldPercentage) },
            { SkillID.Dexterity1, (BuffID.FishSellPriceIncrease, Dexterity1.IncreaseFishGoldPercentage) },
            { SkillID.Dexterity2, (BuffID.FishSellPriceIncrease, Dexterity2.IncreaseFishGoldPercentage) },
            { SkillID.Dexterity3, (BuffID.FishSellPriceIncrease, Dexterity3.IncreaseFishGoldPercentage) },
            { SkillID.Bait1, (BuffID.FishFightTimeIncrease, Bait1.IncreaseFishFightTime) },
            { SkillID.Bait2, (BuffID.FishFightTimeIncrease, Bait2.IncreaseFishFightTime) },
            { SkillID.Bait3, (BuffID.FishFightTimeIncrease, Bait3.IncreaseFishFightTime) },
            { SkillID.IrochiRadar1, (BuffID.IrochiProbIncrease, IrochiRadar1.IncreaseIrochProbAmount) },
            { SkillID.IrochiRadar2, (BuffID.IrochiProbIncrease, IrochiRadar2.IncreaseIrochProbAmount) },
            { SkillID.IrochiRadar3, (BuffID.IrochiProbIncrease, IrochiRadar3.IncreaseIrochProbAmount) },
            { SkillID.PresentPower, (BuffID.HeroineGiftFavor, PresentPower.IncreaseGiftFavorAmount) },
            { SkillID.PresentTwice, (BuffID.HeroineMaxGiftCount, PresentTwice.IncreaseMaxGiftCount) },
            { SkillID.Talk1, (BuffID.HeroineTalkVitalityIncrease, Talk1.IncreaseTalkVitality) },
            { SkillID.Talk2, (BuffID.HeroineTalkFavorIncrease, Talk2.IncreaseTalkFavor) },
            { SkillID.Talk3, (BuffID.HeroineTalkVitalityIncrease, Talk3.IncreaseTalkVitality) },
            { SkillID.Bedding2, (BuffID.NapSleepVitalityIncrease, Bedding2.IncreaseVitalityAmount) },
            { SkillID.Bedding3, (BuffID.NapSleepVitalityIncrease, Bedding3.IncreaseVitalityAmount) },
            { SkillID.Bedding4, (BuffID.NapSleepVitalityIncrease, Bedding4.IncreaseVitalityAmount) },
        };

        // the max a training skill raises (the skill's own constant)
        public static readonly Dictionary<SkillID, (CostID cost, int value)> SkillLimits = new()
        {
            { SkillID.PushUp1, (CostID.Vitality, PushUp1.IncreaseMaxVitalityAmount) },
            { SkillID.PushUp2, (CostID.Vitality, PushUp2.IncreaseMaxVitalityAmount) },
            { SkillID.PushUp3, (CostID.Vitality, PushUp3.IncreaseMaxVitalityAmount) },
            { SkillID.HealthyBody, (CostID.AP, HealthyBody.IncreaseMaxAPAmount) },
        };

        /// <summary>
        /// Cache of skill objects by id; Activate fills it and Init empties it.
        /// </summary>
        public readonly Dictionary<SkillID, SkillBase> _skills = new();

        public static SkillBase Create(SkillID id)
        {
            // The class is found by name: SkillID.Runner1 maps to the type Runner1 in SkillBase's
            // namespace. Type.GetType without an assembly name searches only the calling assembly
            // and the core library.
            var type = Type.GetType($"{typeof(SkillBase).Namespace}.{id}");
            // An id with no class, or with an abstract one, yields null instead of throwing.
            if (type == null || type.IsAbstract) return null;
            var skill = (SkillBase)Activator.CreateInstance(type);
            // Init(id) runs before the skill is returned, so callers such as SkillData.Text and
            // Activate get a skill that is ready to use.
            skill.Init(id);
            return skill;
        }

        public void Init()
        {
            // Data is filled before this call returns, because LoadAsync completes synchronously.
            SkillDataLoader.LoadAsync().Forget();
            // Buffs and cached skills are cleared so that a following ApplyPlayData starts from
            // none. Cost limits raised by Activate are not reset here.
            BuffManager.Instance.Clear();
            _skills.Clear();
        }

        // The learned skills take effect again; the root of the trees is always learned
        public void ApplyPlayData()
        {
            // Skill1 goes through Scene.GolemSkill on every load but never through Activate, so it
            // gets no skill object, buff or limit.
            Scene.GolemSkill.AddSkill(SkillID.Skill1);
            // The loop runs over a copy of the learned ids, taken before any Activate runs.
            foreach (var pair in GameDataManager.UserData.Skills.Where(p => p.Value.Learned && p.Key != SkillID.Skill1).ToList())
                Activate(pair.Key);
        }

        /// <summary>
        /// A skill with no saved data counts as not learned.
        /// </summary>
        public bool IsLearned(SkillID id) => DataRepositoryManager.Instance.GetSkillData(id)?.Learned ?? false;

        // Pays the skill's price and learns it; false when it is learned already or the gold is short
        public bool Learn(SkillID id)
        {
            // An id missing from the master table also fails here, before any gold is spent.
            if (IsLearned(id) || !SkillDataLoader.Data.ID2Data.TryGetValue(id, out var data))
                return false;
            // When UseCost returns false, nothing is added or activated.
            if (!CostManager.Instance.UseCost(CostID.Gold, data.NeedPrice))
                return false;
            // The gold is spent first; only then do AddSkill and Activate run.
            Scene.GolemSkill.AddSkill(id);
            Activate(id);
            return true;
        }

        public void Activate(SkillID id)
        {
            // A cached skill is reused. Otherwise one is created, and it is cached only when
            // Create finds a class, so an id without a class is looked up again on every Activate.
            if (!_skills.TryGetValue(id, out var skill) && (skill = Create(id)) != null)
                _skills[id] = skill;
            // Ids with no class still get their buff and limit below.
            skill?.Activate();
            // The buff is added under the skill id's name. For example, Hotelier2 adds
            // HotelWorkGoldIncrease under "Hotelier2".
            if (SkillBuffs.TryGetValue(id, out var buff))
                BuffManager.Instance.Add(buff.buff, id.ToString(), buff.value);
            // The limit rises by the skill's constant each time Activate runs for that id. For
            // example, learning PushUp1 raises the vitality max once, and each later ApplyPlayData
            // raises it again.
            if (SkillLimits.TryGetValue(id, out var limit))
                CostManager.Instance.IncreaseLimit(limit.cost, limit.value);
        }
    }
}
