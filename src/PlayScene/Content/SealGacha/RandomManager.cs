/*
 * Caches one Generator per (type, key) pair and seeds it from a hash of the text "type/key", so
 * repeated calls continue one sequence instead of restarting it.
 */
using System.Collections.Generic;

namespace Evlevex.PlayScene
{
    // One random stream per (kind, key), seeded from the key so a content draws the same sequence in every run.
    public static class RandomManager
    {
        public enum Type { Contents, Items }

        public class Generator
        {
            public readonly System.Random _random;
            public Generator(int seed) => _random = new System.Random(seed);
            /// <summary>
            /// Next excludes max, so Range(3, 7) gives 3 to 6, and Range(5, 5) or reversed bounds
            /// return min.
            /// </summary>
            public int Range(int min, int max) => min >= max ? min : _random.Next(min, max);
            public float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);
        }

        public static readonly Dictionary<(Type, string), Generator> _generators = new();

        public static Generator GetRandom(Type type, string key)
        {
            if (!_generators.TryGetValue((type, key), out var generator))
            {
                var seed = 17;
                // Each char is added after multiplying by 31, wrapping on overflow: for "ab",
                // 17*31+97=624, then 624*31+98=19442.
                foreach (var c in $"{type}/{key}") seed = seed * 31 + c;
                _generators[(type, key)] = generator = new Generator(seed);
            }
            return generator;
        }
    }
}
