using System.Collections.Generic;

namespace Obmelia.PlayScene
{
    // Named flags and values the story leaves behind
    public class FlagStore
    {
        public readonly Dictionary<string, object> Values = new();
        public void SetValue(string key, object value) => Values[key] = value;
        public T GetValue<T>(string key, T fallback = default) => Values.TryGetValue(key, out var v) && v is T t ? t : fallback;
    }
}
