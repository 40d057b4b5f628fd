/*
 * Base class for popups that open and close asynchronously: the open, close and close-request
 * hooks default to no-ops for subclasses to override, and IsOpened reports whether the object is
 * active in the hierarchy.
 */
using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using UnityEngine;

public abstract class ClosableUI : MonoBehaviour, IClosableUI
{
    public Obmelia.PlayScene.ClosableUIState _currState;

    public ClosableUI _ui => this;
    public bool IsOpened => gameObject.activeInHierarchy;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public virtual UniTask OpenUI()
    {
        return UniTask.CompletedTask;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public virtual UniTask CloseUI()
    {
        return UniTask.CompletedTask;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public virtual void OnCloseRequest()
    {
    }
}
