using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

// The player's figure as the event scenes walk it: a walk to a point at a fixed speed, then the arrival callback
public partial class Player
{
    public const float MoveSpeed = 400f;

    public bool StopMove;
    public bool IsActivateMove = true;
    public eMoveType MoveType;
    public int AnimationState;
    public int AssignedAnimationState;
    public bool AnimationLoop;

    public Vector3 Position { get => transform.localPosition; set => transform.localPosition = value; }

    // Starts the walk; false when the figure already stands there (the caller places it)
    public bool BeginMove(Vector3 target, eMoveType moveType, Func<UniTask> onArrived = null)
    {
        if (Position == target) return false;
        MoveType = moveType;
        transform.DOLocalMove(target, Vector3.Distance(Position, target) / MoveSpeed).SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                Position = target;
                Arrived(onArrived).Forget();
            });
        return true;
    }

    // The arrival callback runs once those waiting for the arrival have seen it (two frames later)
    static async UniTask Arrived(Func<UniTask> onArrived)
    {
        if (onArrived == null) return;
        await UniTask.DelayFrame(2);
        await onArrived();
    }

    public void SetAnimationState(int state) => AnimationState = state;

    public void AssignAnimationState(int state, bool loop) => (AssignedAnimationState, AnimationLoop) = (state, loop);
}
