using System.Runtime.CompilerServices;
using UnityEngine;
using Logger = Util.Logger;

public class MonoBehaviourSingleton<T> : MonoBehaviour where T : class
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        if (_instance == null)
        {
            // If T is not the deriving class, this cast gives null and no instance is kept.
            _instance = this as T;
        }
        else
        {
            Destroy(this);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
        if (_instance == this as T)
        {
            _instance = null;
        }
    }

    public static T _instance;
    public static T Instance
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => _instance;
    }
    public static T I => _instance;

}

public class OdinSingleton<T> : Sirenix.OdinInspector.SerializedMonoBehaviour where T : class
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
        else
        {
            Destroy(this);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
        if (_instance == this as T)
        {
            _instance = null;
        }
    }

    public static T _instance;
    public static T Instance
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => _instance;
    }
    public static T I => _instance;
}
