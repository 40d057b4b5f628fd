/*
 * A transition step that runs its callbacks around an optional map switch: OnStart first, then
 * ScreenTransition.CurrentMap is set when a map is given, then a fade-length wait unless Instant,
 * then OnArrive and OnComplete back to back. Run itself never reads Point, Target or Ease.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The camera goes to a map (or stays on the current one), to its point, at once or with the ease
    public class MoveCameraEvent : TransitionEvent
    {
        public readonly MapID? MapID;
        public readonly bool Instant;
        public readonly Vector2 Point;
        public readonly Transform Target;
        public readonly Action OnStart, OnArrive, OnComplete;
        public readonly Ease Ease;

        public MoveCameraEvent(MapID? mapID, bool instant, float x, float y, Transform target, Action onStart, Action onArrive, Ease ease, Action onComplete)
        {
            MapID = mapID;
            Instant = instant;
            Point = new Vector2(x, y);
            Target = target;
            OnStart = onStart;
            OnArrive = onArrive;
            Ease = ease;
            OnComplete = onComplete;
        }

        public override async UniTask Run(ScreenTransition transition)
        {
            OnStart?.Invoke();
            // A null MapID leaves the transition's current map unchanged.
            if (MapID is { } map) transition.CurrentMap = map;
            // FadeDuration is taken as seconds and turned into milliseconds; 0.5 becomes a 500 ms
            // delay, with any fraction dropped by the int cast.
            if (!Instant) await UniTask.Delay((int)(MonoBehaviourEventBase.FadeDuration * 1000));
            OnArrive?.Invoke();
            OnComplete?.Invoke();
        }
    }
}
