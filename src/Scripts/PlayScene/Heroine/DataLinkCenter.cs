using System;
using System.Collections.Generic;

namespace Obmelia.PlayScene
{
    // One shared instance of each data model, made when first asked for
    public class DataLinkCenter
    {
        public readonly Dictionary<Type, object> _models = new();

        public T GetModelData<T>() where T : new()
        {
            if (!_models.TryGetValue(typeof(T), out var model)) _models[typeof(T)] = model = new T();
            return (T)model;
        }
    }
}
