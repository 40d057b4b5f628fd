/*
 * Caches UI sprites at two levels. The sheet dictionary creates a SpriteSheet the first time an id
 * is asked for. Each sheet loads a sprite from Resources the first time its name is asked for and
 * returns the stored one afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame
{
    // Loaded UI resources: the sprites of each mini-game sheet (loaded once, by name) and the resource error log
    public static class Cache
    {
        public static readonly SpriteSheets Sprite = new();
        public static readonly ResourceLogger LoggerResource = new();

        public class SpriteSheets
        {
            public readonly Dictionary<SpriteUIID, SpriteSheet> _sheets = new();

            public SpriteSheet this[SpriteUIID id] => _sheets.TryGetValue(id, out var sheet) ? sheet : _sheets[id] = new SpriteSheet(id);
        }

        // Resources/UI/<sheet>/<name>
        public class SpriteSheet
        {
            public readonly SpriteUIID _id;
            public readonly Dictionary<string, UnityEngine.Sprite> _sprites = new();

            public SpriteSheet(SpriteUIID id) => _id = id;

            public UnityEngine.Sprite this[string name] =>
                _sprites.TryGetValue(name, out var sprite) ? sprite : _sprites[name] = Resources.Load<UnityEngine.Sprite>($"UI/{_id}/{name}");
        }

        public class ResourceLogger
        {
            public void Error(string message) => Debug.LogError(message);
        }
    }
}
