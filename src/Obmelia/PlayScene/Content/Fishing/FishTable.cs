/*
 * Builds the fish dictionary once, when the type initialises, from the Rows table. Each row yields
 * a FishData for its fish. When FishID has a member named after the fish plus "2", the row also
 * yields a rare-colour entry with the same rank, size and place, the plain fish as its irochiOf,
 * and three times the price. Localisation keys, sprite name and item ID are all derived from the
 * enum name.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.PlayScene.Content.Fishing
{
    // The fish prefabs' data: rank, size and sell price per fish; an X2 fish is the rare-colour (irochi) form of
    // the fish without the 2 (same rank and size, three times the price). Garbage is typed Garbage.
    public static class FishTable
    {
        // fish, rank, size, price, where it bites
        public static readonly (FishID id, FishRank rank, FishSize size, int price, string place)[] Rows =
        {
            (FishID.Mackerel, FishRank.C, FishSize.Small, 100, "Beach"), (FishID.Squid, FishRank.C, FishSize.Small, 120, "Beach"),
            (FishID.Flounder, FishRank.C, FishSize.Medium, 150, "Beach"), (FishID.Porgy, FishRank.C, FishSize.Medium, 200, "Beach"),
            (FishID.RockFish, FishRank.C, FishSize.Medium, 180, "Beach"), (FishID.FlyingFish, FishRank.C, FishSize.Small, 160, "Beach"),
            (FishID.SeaShell, FishRank.C, FishSize.Small, 80, "Beach"), (FishID.SeaUrchin, FishRank.C, FishSize.Small, 120, "Beach"),
            (FishID.Crab, FishRank.C, FishSize.Small, 150, "Beach"), (FishID.CatFish, FishRank.C, FishSize.Medium, 140, "Beach"),
            (FishID.ClownFish, FishRank.C, FishSize.Small, 130, "Beach"), (FishID.Bluetang, FishRank.C, FishSize.Small, 130, "Beach"),
            (FishID.BlowFish, FishRank.B, FishSize.Medium, 220, "Beach"), (FishID.Eel, FishRank.B, FishSize.Large, 250, "Beach"),
            (FishID.Fasciatus, FishRank.B, FishSize.Medium, 200, "Beach"), (FishID.LionFish, FishRank.B, FishSize.Medium, 260, "Beach"),
            (FishID.Moray, FishRank.B, FishSize.Large, 280, "Beach"), (FishID.Stingray, FishRank.B, FishSize.Large, 300, "Beach"),
            (FishID.FootballFish, FishRank.A, FishSize.Large, 350, "Beach"), (FishID.GoldBeads, FishRank.A, FishSize.Small, 800, "Beach"),
            (FishID.Boots, FishRank.C, FishSize.Small, 10, "Beach"), (FishID.Can, FishRank.C, FishSize.Small, 10, "Beach"),
            (FishID.Tuna, FishRank.Common, FishSize.Extreme, 500, "Sea"), (FishID.Marlin, FishRank.Common, FishSize.Extreme, 600, "Sea"),
            (FishID.Hammerhead, FishRank.Common, FishSize.Extreme, 450, "Sea"), (FishID.Coelacanth, FishRank.Common, FishSize.Large, 1000, "Sea"),
        };

        /// <summary>
        /// Static initialisers run in textual order, so Rows is already filled when Build runs.
        /// </summary>
        public static readonly Dictionary<FishID, (FishData data, string place)> Data = Build();

        static Dictionary<FishID, (FishData, string)> Build()
        {
            var data = new Dictionary<FishID, (FishData, string)>();
            foreach (var (id, rank, size, price, place) in Rows)
            {
                // The indexer assignment means a FishID listed twice keeps its last row instead of
                // throwing. NonFish marks an entry that is not the rare form of anything.
                data[id] = (Create(id, rank, size, FishID.NonFish, price), place);
                // This is an exact, case-sensitive name lookup. For example, Mackerel (price 100)
                // would give a Mackerel2 entry at 100 × 3 = 300 if that enum member exists.
                if (Enum.TryParse<FishID>(id + "2", out var irochi))
                    data[irochi] = (Create(irochi, rank, size, id, price * 3), place);
            }
            return data;
        }

        static FishData Create(FishID id, FishRank rank, FishSize size, FishID irochiOf, int price)
        {
            // Only Garbage or Fish is chosen here.
            var type = id.IsGarbageFish() ? FishType.Garbage : FishType.Fish;
            // An item is linked only when ItemID has a member with exactly the fish's name;
            // otherwise the item is ItemID.None.
            var item = Enum.TryParse<ItemID>(id.ToString(), out var itemID) ? itemID : ItemID.None;
            return new FishData($"FISH_{id}", $"fish_{id}", $"FISH_{id}_DESC", rank, size, type, irochiOf, item, price);
        }
    }
}
