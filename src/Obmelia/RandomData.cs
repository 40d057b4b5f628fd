using System;

namespace Obmelia
{
    // A value with its weight (percent chance) for weighted random picks.
    public class RandomData<T>
    {
        public T Data;
        public float Weight;

        public RandomData(T data, float weight)
        {
            Data = data;
            Weight = weight;
        }

        // enum value given by name
        public RandomData(string name, float weight) : this((T)Enum.Parse(typeof(T), name), weight) { }

        // true with Weight percent chance
        public bool Random(out T data)
        {
            // The value is set even when the roll fails.
            data = Data;
            // A uniform roll in 0..100 against the weight: a weight of 30 succeeds about 30% of
            // the time, and a weight of 0 or less never does.
            return UnityEngine.Random.Range(0f, 100f) < Weight;
        }
    }
}
