using Newtonsoft.Json;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Loads assets by address: art from Resources, data tables from the JSON text asset of that address.
    public static class Addressables
    {
        public readonly struct Handle<T>
        {
            public Handle(T value) => Value = value;
            public T Value { get; }
            public T WaitForCompletion() => Value;
        }

        public static Handle<T> Load<T>(string address)
        {
            var text = Resources.Load<TextAsset>(address);
            return new Handle<T>(text != null && !string.IsNullOrEmpty(text.text) ? JsonConvert.DeserializeObject<T>(text.text) : default);
        }

        public static Handle<T> LoadAssetAsync<T>(string address) where T : Object => new(Resources.Load<T>(address));
    }
}
