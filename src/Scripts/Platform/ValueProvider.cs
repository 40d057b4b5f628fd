/*
 * Holds one value of T, and SetValue returns the provider itself so that calls can be chained.
 */
namespace Obmelia.Platform
{
    public abstract class ValueProvider<T>
    {
        public T _value;
        public ValueProvider<T> SetValue(T value)
        {
            _value = value;
            return this;
        }

        public T GetValue()
        {
            return _value;
        }
    }
}
