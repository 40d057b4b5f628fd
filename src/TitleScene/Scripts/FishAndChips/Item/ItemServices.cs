/*
 * These are thin adapters over ItemManager, CostManager and the localizer. UserDataManager exposes
 * item entries and cost gains, Surveillance turns fish IDs into localized names, and
 * FishDataManager prices fish from a fixed name table. Nothing here stores counts; every read goes
 * to the managers' live data.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene
{
    // The player's box and costs as the dishes use them (GameManager.Get<UserDataManager>().UserData)
    public class UserDataManager
    {
        public class ItemEntry
        {
            public readonly ItemID ID;
            public ItemEntry(ItemID id) => ID = id;
            /// <summary>
            /// Reads ItemManager on each access, so it follows later changes; an ID missing from
            /// the concrete items gives 0.
            /// </summary>
            public int Amount => ItemManager.Instance._concreteItems.TryGetValue(ID, out var item) ? item.HaveCount : 0;
            public bool Add(int amount = 1) => ItemManager.Instance.IncreaseIHave(ID, amount);
        }

        public class Owner
        {
            /// <summary>
            /// Returns null when the ID is not among the concrete items; otherwise returns a new
            /// entry that holds only the ID.
            /// </summary>
            public ItemEntry GetItem(ItemID id) => ItemManager.Instance._concreteItems.ContainsKey(id) ? new ItemEntry(id) : null;
            public int ConsumeItem(ItemID id, int amount) => ItemManager.Instance.DecreaseIHave(id, amount);
            /// <summary>
            /// Returns whatever CostManager.GainCost reports for the Vitality cost, and the next
            /// line does the same for AP.
            /// </summary>
            public bool IncreaseVitality(int amount) => CostManager.Instance.GainCost(CostID.Vitality, amount);
            public bool IncreaseAP(int amount) => CostManager.Instance.GainCost(CostID.AP, amount);
        }

        public Owner UserData { get; } = new();
    }
}

namespace Obmelia.PlayScene.Item
{
    // Fish names by localize key FISH_<id>
    public static class Surveillance
    {
        public static class GameData
        {
            public static class LocalizationData_fish
            {
                public static string Translate(FishID id) => LocalizeManager.LocalizeText($"FISH_{id}");
            }
        }
    }

    // Sell prices of the fish (a rare "2" variant is worth three times its kind)
    public class FishDataManager
    {
        public class FishPrice
        {
            public int DefaultPrice;
        }

        public class PriceTable
        {
            public FishPrice GetData(FishID id)
            {
                var name = id.ToString();
                var rare = name.EndsWith("2");
                // Any name ending in "2" loses that digit for the lookup. An ID named Tuna2 would
                // read Tuna's 500 and return 1500. A name absent from the table prices at 0.
                return new FishPrice { DefaultPrice = BasePrices.TryGetValue(rare ? name[..^1] : name, out var price) ? (rare ? price * 3 : price) : 0 };
            }
        }

        /// <summary>
        /// The keys are matched against FishID names as strings, so each key must spell its enum
        /// member exactly.
        /// </summary>
        public static readonly Dictionary<string, int> BasePrices = new()
        {
            { "Mackerel", 100 }, { "Squid", 120 }, { "Flounder", 150 }, { "Porgy", 200 }, { "RockFish", 180 }, { "FlyingFish", 160 },
            { "SeaShell", 80 }, { "SeaUrchin", 120 }, { "Crab", 150 }, { "CatFish", 140 }, { "ClownFish", 130 }, { "Bluetang", 130 },
            { "BlowFish", 220 }, { "Eel", 250 }, { "Fasciatus", 200 }, { "LionFish", 260 }, { "Moray", 280 }, { "Stingray", 300 },
            { "FootballFish", 350 }, { "Hammerhead", 450 }, { "Tuna", 500 }, { "Marlin", 600 }, { "Coelacanth", 1000 }, { "GoldBeads", 800 },
            { "FishClam", 60 }, { "Boots", 10 }, { "Can", 10 },
        };

        public PriceTable CommercialFishData { get; } = new();
    }
}
