using System.Runtime.CompilerServices;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A screen cover for loading. Show and Hide each animate over the given duration.
/// </summary>
public abstract class LoadingUIBase : MonoBehaviour, IInitializable
{
    /// <summary>
    /// 화면을 가리기 시작합니다.
    /// </summary>
    public abstract UniTask Show(float duration);

    /// <summary>
    /// 화면을 가리기를 끝냅니다.
    /// </summary>
    public abstract UniTask Hide(float duration);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public virtual void Init()
    {
    }
}
