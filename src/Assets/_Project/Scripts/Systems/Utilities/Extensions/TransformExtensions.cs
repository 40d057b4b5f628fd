/*
 * Lists a Transform's direct children in sibling order, either as Transforms or as one component
 * of type T from each child.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public static class TransformExtensions
{
    public static Transform[] Children(this Transform tr) => tr.GetChildren();

    [MethodImpl(MethodImplOptions.NoInlining)] public static Transform[] GetChildren(this Transform tr)
    {
        Transform[] transforms = new Transform[tr.childCount];

        for (int i = 0; i < tr.childCount; i++)
        {
            transforms[i] = tr.GetChild(i);
        }

        return transforms;
    }
    [MethodImpl(MethodImplOptions.NoInlining)] public static T[] GetChildren<T>(this Transform tr) where T : Component
    {
        T[] components = new T[tr.childCount];

        for (int i = 0; i < tr.childCount; i++)
        {
            // A child without T leaves null at its index, so the array length always equals
            // childCount.
            components[i] = tr.GetChild(i).GetComponent<T>();
        }

        return components;
    }
}
