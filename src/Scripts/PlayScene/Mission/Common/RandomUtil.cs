/*
 * Picks list entries with a chance proportional to their weight.
 */
using System.Collections.Generic;
using System.Linq;
using Obmelia;

namespace PelleTec.Util
{
    // Weighted random picks
    public static class RandomUtil
    {
        public static T GetRandomData<T>(List<RandomData<T>> datas)
        {
            // Rolls in the range 0 to total and subtracts weights in turn. For weights 1 and 3
            // with a roll of 2.5, the first is skipped (1.5 left) and the second is returned.
            float total = datas.Sum(d => d.Weight), roll = UnityEngine.Random.Range(0f, total);
            foreach (var data in datas)
            {
                if (roll < data.Weight) return data.Data;
                roll -= data.Weight;
            }
            return datas[datas.Count - 1].Data;
        }

        public static bool IsNullOrEmpty<T>(this ICollection<T> collection) => collection == null || collection.Count == 0;
    }
}
