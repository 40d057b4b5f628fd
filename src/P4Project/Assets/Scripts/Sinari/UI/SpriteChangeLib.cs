using System.Collections.Generic;

namespace Sinari.UI
{
    // The looks (coordinates) a figure's sprites hold, and the ones it wears
    public class SpriteChangeLib
    {
        public List<string> CoordinateKeys = new();
        public readonly HashSet<string> Worn = new();

        public bool IsExistCoordinateKey(string key) => CoordinateKeys.Contains(key);
    }
}
