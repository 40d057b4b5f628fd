/*
 * Describes a button's label, click action and interactable flag; a null action is replaced by one
 * that logs a warning and returns true.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public struct AdvButtonData
{
    public string Text;
    public Func<bool> OnClick;
    public bool Interactable;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public AdvButtonData(string text, Func<bool> onClick = null, bool interactable = true)
    {
        Text = text;
        OnClick = onClick ?? (() => { Debug.LogWarning("Not Set Behavior."); return true; });
        Interactable = interactable;
    }
}
