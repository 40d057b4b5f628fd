/*
 * Lazily creates one shared T with its parameterless constructor on the first Instance read.
 */
using System.Runtime.CompilerServices;

public class Singleton<T> where T : class, new()
{
    public static T _instance;
    public static T Instance
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return _instance ??= new T(); }
    }
}
