using System;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Home
{
    public abstract partial class HomeRoom
    {
        // The home as the rooms ask about it (the home spot, its animations)
        public HomeManager Home => HomeManager.Instance;

        // The door the player came in by.
        public MovePoint MovePoint { get; set; }

        // The room's objects get ready with it; they subscribe once every manager is ready (after the play data is applied).
        public void InitObjects()
        {
            foreach (var spotObject in GetComponentsInChildren<SpotObject>(true))
                if (spotObject is IInitializable initializable) initializable.Init();
            IPlayDataApply.ActionForPlayData += SubscribeObjects;
        }

        public void SubscribeObjects()
        {
            IPlayDataApply.ActionForPlayData -= SubscribeObjects;
            if (this == null) return;
            foreach (var spotObject in GetComponentsInChildren<SpotObject>(true))
                if (spotObject is ISubscriber subscriber) subscriber.SubscribeObserver();
        }

        // Changes the room's objects, then brings its doors (move points) in step with them.
        public void ExecuteMovePointAction(Action action)
        {
            action();
            foreach (var movePoint in _movePoints) movePoint.RefreshTimely();
        }
    }

    public partial class Home
    {
        // The figure walking about the living room.
        [SerializeField] public GameObject SpecialCharacter;

        // A room's entering animation: the previous one stops.
        public void RegisterActionTimeline(Sequence sequence)
        {
            _sequence?.Kill();
            _sequence = sequence;
        }
    }
}
