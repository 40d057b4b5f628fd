using System;
using System.Collections.Generic;
using System.Linq;

namespace Obmelia.PlayScene.UI
{
    public static class ListUtil
    {
        // Up to count of the matching elements, picked at random
        public static List<T> FindComplement<T>(IEnumerable<T> source, int count, Func<T, bool> match) =>
            source.Where(match).OrderBy(_ => UnityEngine.Random.value).Take(count).ToList();
    }
}
