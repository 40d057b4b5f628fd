using System.Collections.Generic;
using UnityEngine;

// Extension methods on library types (null test, colour alpha, list, canvas group)
public static class HeroineExtensions
{
    // true (and the value) when the object is there; a destroyed Unity object counts as missing
    public static bool IfNotNull<T>(this T obj, out T value) where T : class
    {
        value = obj;
        return obj is Object unityObject ? unityObject != null : obj != null;
    }

    public static Color WithA(this Color color, float alpha) => new(color.r, color.g, color.b, alpha);

    // Removes and returns the last item
    public static T ExtractLast<T>(this List<T> list)
    {
        var last = list[^1];
        list.RemoveAt(list.Count - 1);
        return last;
    }

    public static void SetVisible(this CanvasGroup group, bool visible)
    {
        group.alpha = visible ? 1f : 0f;
        group.blocksRaycasts = visible;
        group.interactable = visible;
    }
}
