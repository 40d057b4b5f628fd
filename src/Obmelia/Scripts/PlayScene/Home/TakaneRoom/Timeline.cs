using System;
using System.Collections.Generic;
using System.Linq;

namespace Obmelia.PlayScene.Home
{
    // One of the home's timelines (past, present, future) and the story stages it has reached, each with its status.
    public abstract class Timeline
    {
        public readonly List<object> _stages = new();
        public int _changeCount;

        public abstract TimeID TimeID { get; }

        public bool HasStage<T>() => _stages.OfType<T>().Any();

        public bool TryGetStage<T>(out T stage)
        {
            stage = _stages.OfType<T>().FirstOrDefault();
            return stage != null;
        }

        // The timeline has got to the stage.
        public bool TryGetToStage<T>(out T stage) => TryGetStage(out stage);

        public T GetStage<T>() => TryGetStage<T>(out var stage) ? stage : throw new InvalidOperationException($"{TimeID} has no {typeof(T).Name}");
    }
}
