/*
 * Weighted random choice from a list of RandomData entries.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace Obmelia
{
    public static class ObmeliaExtensions
    {
        // Picks one entry with a chance proportional to its weight
        public static TData GetRandomData<TData>(this List<RandomData<TData>> randomDatas)
        {
            // Weights [1, 3] sum to 4. A pick of 2.5 skips the first entry (2.5 ≥ 1), drops to 1.5
            // and returns the second. A pick equal to the sum falls through to the last entry, and
            // an empty list returns default.
            float pick = UnityEngine.Random.Range(0f, randomDatas.Sum(data => data.Weight));
            foreach (var data in randomDatas)
            {
                if (pick < data.Weight) return data.Data;
                pick -= data.Weight;
            }
            return randomDatas.Count > 0 ? randomDatas[^1].Data : default;
        }
    }
}
