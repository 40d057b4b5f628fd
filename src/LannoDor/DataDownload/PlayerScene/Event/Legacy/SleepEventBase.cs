using DG.Tweening;
using UnityEngine.Events;

namespace Obmelia.PlayScene.Event
{
    // An event played while the player sleeps (TimeManager.Sleep plays the activated ones); OnCompleted ends its touch phase
    public abstract class SleepEventBase : MonoBehaviourEventBase, ISleepStart
    {
        public UnityEvent OnCompleted = new();
        public Sequence _sequence;
    }
}
