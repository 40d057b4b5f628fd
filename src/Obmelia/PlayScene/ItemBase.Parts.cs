/*
 * Item model of the play scene: the IItem contract with its optional use, gift, recipe and cook
 * roles, ItemBase keeping counts in the data repository, and a lazily built table of one item per
 * ItemID. The table looks through the assembly for a concrete ItemBase class named like each ID,
 * falling back to PlainItem; IngredientInfoDb reads dish names from that table. Icon name
 * constants and item flags complete it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obmelia.PlayScene.Buff;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public static class ItemTextExtensions
    {
        // An item text is its own localize key
        public static string FetchItemTranslation(this string key) => LocalizeManager.LocalizeText(key);
    }
}

namespace Obmelia.PlayScene.Item
{
    public enum ItemType { Normal, Fish, Cook, IngredientItem, KeyItem, QuestItem, Resource, Equipment, Etc }

    // An item of the box as ItemManager sees it; the amount held lives in the ItemRepository
    public interface IItem
    {
        ItemID ItemID { get; }
        string NameKey { get; }
        string Description { get; }
        ItemType ItemType { get; }
        int Price { get; }
        string IconName { get; }
        string SilhouetteIconName { get; }
        string BadgeName { get; }
        Sprite Icon { get; }
        bool _noShowInInventory { get; }
        int HaveCount { get; set; }
        void Init();
        void ResetSubject();
        bool IncreaseIHave(int count);
        int DecreaseIHave(int count);
        void WhenDayChange();
    }

    public interface IUseItem
    {
        bool Use();
    }

    public interface IGiftItem
    {
        /// <summary>
        /// Worked example: IncreaseFavor 10 with a 20 buff gives 10 * 120 / 100 = 12; integer
        /// division rounds down, so 5 with a 10 buff gives 5.
        /// </summary>
        int IncreaseFavor { get; }

        // favour the heroine gains from this gift (the HeroineGiftFavor buff adds its percent)
        int CalcuIncreasePlayerAmount() => IncreaseFavor * (100 + BuffManager.Instance.Value(BuffID.HeroineGiftFavor)) / 100;
    }

    public interface IRecipeItem
    {
        ItemID CookID { get; }
    }

    public interface ICookItem : IItem
    {
        List<CookIngredientData> NeedIngredients { get; }
        int SuccessProb { get; }

        // Each dish succeeds with its success probability (+ the CookSuccessProbability buff); true if any was made
        bool MakeCookItem(int amount)
        {
            var made = 0;
            // Each try draws 0 to 99; with SuccessProb 70 and a buff of 10, draws below 80
            // succeed. An amount of zero or less makes no tries.
            for (var i = 0; i < amount; i++)
                if (UnityEngine.Random.Range(0, 100) < SuccessProb + BuffManager.Instance.Value(BuffID.CookSuccessProbability)) made++;
            // Adds the successes once after the loop; false when none were made, even though every
            // try ran.
            return made > 0 && IncreaseIHave(made);
        }
    }

    public abstract partial class ItemBase
    {
        public ItemID ItemID => _id;
        public bool _noShowInInventory;
        /// <summary>
        /// Explicit IItem members, seen only through an IItem reference: NameKey is the item's
        /// Name, and a fish gives its own silhouette icon while any other item reuses its icon.
        /// </summary>
        bool IItem._noShowInInventory => _noShowInInventory;
        string IItem.NameKey => Name;
        string IItem.SilhouetteIconName => this is FishItem fish ? fish.SilhouetteIconName : IconName;
        public Sprite Icon => GD.GetIcon(IconName);

        /// <summary>
        /// Read from the repository on each access, 0 when the item has no record; setting clamps
        /// below at 0, writes back, and is dropped when no record exists.
        /// </summary>
        public int HaveCount
        {
            get => DataRepositoryManager.Instance.GetItemData(_id)?.IHave ?? 0;
            set
            {
                var dto = DataRepositoryManager.Instance.GetItemData(_id);
                if (dto == null) return;
                dto.IHave = Math.Max(0, value);
                DataRepositoryManager.Instance.UpdateItemData(dto);
            }
        }

        public void Init() { }
        public virtual void ResetSubject() { }
        public virtual void WhenDayChange() { }

        /// <summary>
        /// Rejects a count of zero or less, so it never lowers the amount held.
        /// </summary>
        public bool IncreaseIHave(int count)
        {
            if (count <= 0) return false;
            HaveCount += count;
            return true;
        }

        /// <summary>
        /// Takes at most what is held: asking 5 with 3 held removes 3 and returns 3; with nothing
        /// held or a count of zero or less it returns 0 and changes nothing.
        /// </summary>
        public int DecreaseIHave(int count)
        {
            var decreased = Math.Min(count, HaveCount);
            if (decreased <= 0) return 0;
            HaveCount -= decreased;
            return decreased;
        }

        // The player's costs, as the stamina items use them
        public static class obmelia
        {
            /// <summary>
            /// Gains vitality through CostManager and returns its result.
            /// </summary>
            public static bool RecoverVitality(int amount) => CostManager.Instance.GainCost(CostID.Vitality, amount);
        }

        #region Item table

        /// <summary>
        /// Built on the first read of All and reused afterwards.
        /// </summary>
        static Dictionary<ItemID, ItemBase> _all;

        // One item per ItemID: the item class of the same name, else a plain item named by its localize key
        public static IReadOnlyDictionary<ItemID, ItemBase> All => _all ??= CreateAll();

        static Dictionary<ItemID, ItemBase> CreateAll()
        {
            var items = new Dictionary<ItemID, ItemBase>();
            // Concrete ItemBase classes with a public parameterless constructor, keyed by class
            // name; when two classes share a name, the first one found is used.
            var types = typeof(ItemBase).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && typeof(ItemBase).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                .GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
            foreach (ItemID id in Enum.GetValues(typeof(ItemID)))
            {
                // Sentinel IDs are skipped, and an ID already made keeps its first item when
                // GetValues gives it again.
                if (id is ItemID.None or ItemID.NONE or ItemID.Null or ItemID.Empty or ItemID.Max || items.ContainsKey(id)) continue;
                // An ID with no class of its name, or whose match is PlainItem, gets a new
                // PlainItem.
                var item = types.TryGetValue(id.ToString(), out var type) && type != typeof(PlainItem) ? (ItemBase)Activator.CreateInstance(type) : new PlainItem();
                // The ID is set before Init(id) runs.
                item._id = id;
                item.Init(id);
                items[id] = item;
            }
            return items;
        }

        /// <summary>
        /// Fallback item: its name comes from the ID's GetName, its description from the key
        /// ITEM_&lt;id&gt;_DESCRIPTION, and its icon is named after the ID.
        /// </summary>
        public class PlainItem : ItemBase
        {
            public override string Name => _id.GetName();
            public override string Description => LocalizeManager.LocalizeText($"ITEM_{_id}_DESCRIPTION");
            public override string IconName => _id.ToString();
        }

        #endregion
    }


    // Icon sprite names (Resources/Icons/<name>)
    public static class IconNames
    {
        /// <summary>
        /// Each value is its own constant name through nameof, so renaming a constant changes the
        /// icon it asks for.
        /// </summary>
        public const string FriedFish = nameof(FriedFish), MackerelRice = nameof(MackerelRice), Ratatouille = nameof(Ratatouille),
            SquidPorridge = nameof(SquidPorridge), SteamedRockfish = nameof(SteamedRockfish), RedOrb = nameof(RedOrb), Rice = nameof(Rice),
            Salt = nameof(Salt), SoySauce = nameof(SoySauce), SealA = nameof(SealA), SealB = nameof(SealB), SealC = nameof(SealC),
            SealD = nameof(SealD), SealE = nameof(SealE), SealF = nameof(SealF), SealG = nameof(SealG), SealH = nameof(SealH),
            SpecialCoin = nameof(SpecialCoin), SpecialStone = nameof(SpecialStone), SpecialWoodPiece = nameof(SpecialWoodPiece),
            StaminaX = nameof(StaminaX), StaminaY = nameof(StaminaY), TakaneRing = nameof(TakaneRing), TakaneTVDriver = nameof(TakaneTVDriver),
            TakaneTVLine = nameof(TakaneTVLine), TeddyBear = nameof(TeddyBear), Tomato = nameof(Tomato), WoodPiece = nameof(WoodPiece),
            Zucchini = nameof(Zucchini);
    }

    // Flags raised by items; missions subscribe to a flag's Raised event
    public static class GlobalFlagGroup
    {
        /// <summary>
        /// Condition raises only while Value is true, passing the flag's Id to each listener; when
        /// false it does nothing.
        /// </summary>
        public class Flag
        {
            public ItemID Id;
            public bool Value;
            public event Action<ItemID> Raised;

            public void Condition()
            {
                if (Value) Raised?.Invoke(Id);
            }
        }

        public static class GlobalFlags
        {
            /// <summary>
            /// The one shared flag; its Id stays at the default ItemID until set.
            /// </summary>
            public static readonly Flag UseStamina = new();
        }
    }

    // Names and descriptions of the dishes, read by their recipes
    public class IngredientInfoDb
    {
        public static IngredientInfoDb Instance { get; } = new();

        /// <summary>
        /// An ID missing from the table falls back to its enum name and an empty description.
        /// </summary>
        public (string Name, string Description) GetCookInfo(ItemID cookID) =>
            ItemBase.All.TryGetValue(cookID, out var item) ? (item.Name, item.Description) : (cookID.ToString(), "");
    }
}
