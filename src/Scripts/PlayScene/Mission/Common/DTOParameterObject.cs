using System;
using System.Collections.Generic;

namespace PelleTec.Data
{
    // Extra values a spot or its mission data carries, by key
    public class DTOParameterObject
    {
        readonly Dictionary<Enum, object> _values = new();

        public void Add(Enum key, object value) => _values[key] = value;

        public object Get(Enum key) => _values.TryGetValue(key, out var value) ? value : null;
    }
}
