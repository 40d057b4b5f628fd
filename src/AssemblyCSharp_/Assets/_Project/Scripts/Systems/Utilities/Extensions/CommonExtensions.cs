/*
 * Small helpers on BCL, DOTween and Unity UI types. The CanvasGroup fades first set alpha to a
 * start value, then return the DOTween fade toward the target; their short forms start from the
 * current alpha. The Graphic fades tween straight to 1 or 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// Extension methods on library and BCL types used across the game.
public static class CommonExtensions
{
    public static void ForEach<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, Action<KeyValuePair<TKey, TValue>> action)
    {
        // Loops over a copy of the pairs, so the action may add or remove entries without breaking
        // enumeration.
        foreach (var pair in dictionary.ToList())
            action(pair);
    }

    public static Tweener FadeIn(this CanvasGroup canvasGroup, float duration) => canvasGroup.FadeIn(canvasGroup.alpha, 1f, duration);

    public static Tweener FadeIn(this CanvasGroup canvasGroup, float from, float to, float duration)
    {
        canvasGroup.alpha = from;
        return canvasGroup.DOFade(to, duration);
    }

    public static Tweener FadeOut(this CanvasGroup canvasGroup, float duration) => canvasGroup.FadeOut(canvasGroup.alpha, 0f, duration);

    public static Tweener FadeOut(this CanvasGroup canvasGroup, float from, float to, float duration)
    {
        canvasGroup.alpha = from;
        return canvasGroup.DOFade(to, duration);
    }

    public static Tweener FadeIn(this Graphic graphic, float duration) => graphic.DOFade(1f, duration);

    public static Tweener FadeOut(this Graphic graphic, float duration) => graphic.DOFade(0f, duration);

    /// <summary>
    /// Instantiates a copy of the child under the parent; the object passed in is not moved.
    /// </summary>
    public static void AttachChild(this GameObject parent, GameObject child) => UnityEngine.Object.Instantiate(child, parent.transform);

    public static void ForceUpdateRectLayout(this RectTransform rectTransform) => LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
}
