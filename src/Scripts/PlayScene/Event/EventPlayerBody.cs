using Cysharp.Threading.Tasks;
using object_data;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The player's figure in an event scene: which way it faces and the state it was put in
    public class EventPlayerBody : MonoBehaviour
    {
        public bool Flip;
        public PlayerTransition State;

        public EventPlayerBody BodyObject => this;
        public EventPlayerBody StateMachine => this;

        public bool IsValid() => this != null && gameObject.activeInHierarchy;

        public UniTask Handle(PlayerTransition transition)
        {
            State = transition;
            return UniTask.NextFrame();
        }
    }
}
