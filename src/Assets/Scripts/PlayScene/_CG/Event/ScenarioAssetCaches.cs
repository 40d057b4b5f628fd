using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.GameSystem
{
    // The character images the scenarios use, by path (loaded on first use)
    [System.Serializable]
    public class ScenarioAssetCaches
    {
        public readonly SpriteCache SprCharacterImageSDictionary = new();

        public class SpriteCache
        {
            readonly Dictionary<string, Sprite> _sprites = new();

            public Sprite this[string path] => _sprites.TryGetValue(path, out var s) ? s : _sprites[path] = Resources.Load<Sprite>(path);
        }
    }
}
