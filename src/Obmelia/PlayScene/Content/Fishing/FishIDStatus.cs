using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene.Content.Fishing
{
    // What a fish kind carries through the fishing scene: known once caught, its size and rank from the fish table,
    // and its fullness (fm of maxFm, falling over two hours; at zero the kind is starved)
    public static class FishIDStatus
    {
        /// <summary>
        /// There is one entry per FishID, made on the first write to fm, hungerPercentage or isDie.
        /// </summary>
        public static readonly Dictionary<FishID, (float fm, float hunger, bool die)> Hunger = new();

        extension(FishID id)
        {
            // A kind counts as known once its catch amount is above 0. A missing fishing record
            // counts as unknown.
            public bool isKnown => (DataRepositoryManager.Instance.GetFishingData(id)?.CatchAmount ?? 0) > 0;

            // Small is 0.8, Medium 1, Large 1.3, and any other size 1.6. Ids missing from the
            // table get 1.
            public float size => FishTable.Data.TryGetValue(id, out var row) ? row.data.Size switch
            {
                FishSize.Small => 0.8f, FishSize.Medium => 1f, FishSize.Large => 1.3f, _ => 1.6f,
            } : 1f;
            public float minSize => id.size * 0.8f;
            public float maxSize => id.size * 1.2f;
            public float length => id.size * 30f;
            // Size 1 gives length 30 and weight (30/10)^3 × 0.05 = 1.35. Size 1.3 gives length 39
            // and weight about 2.97.
            public float weight => Mathf.Pow(id.length / 10f, 3f) * 0.05f;
            public FishRank rank => FishTable.Data.TryGetValue(id, out var row) ? row.data.Rank : FishRank.C;

            public float maxFm => 1f;
            // Each setter rewrites the whole tuple, reading the other two fields through their
            // getters. A first write therefore fills them with fm 1, hunger 1 and not dead.
            public float fm
            {
                get => Hunger.TryGetValue(id, out var h) ? h.fm : id.maxFm;
                set => Hunger[id] = (value, id.hungerPercentage, id.isDie);
            }
            public float hungerPercentage
            {
                get => Hunger.TryGetValue(id, out var h) ? h.hunger : 1f;
                set => Hunger[id] = (id.fm, value, id.isDie);
            }
            public bool isDie
            {
                get => Hunger.TryGetValue(id, out var h) && h.die;
                set => Hunger[id] = (id.fm, id.hungerPercentage, value);
            }

            // the fish takes the hook (its rank's catch rate)
            public bool RollHook() => Random.value < Fishing.GetCatchRate(id.rank);
        }
    }
}
