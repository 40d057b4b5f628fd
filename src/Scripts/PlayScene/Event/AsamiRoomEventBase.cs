using System;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    // The Asami room events: the player's figure standing in the event's room and the play camera
    public abstract class AsamiRoomEventBase : MonoBehaviourEventBase
    {
        public EventPlayerBody Player => GetComponentInChildren<EventPlayerBody>(true);

        public CameraController Camera => CameraController.Instance;

        // Runs the action on the next frame
        public void CallAsync(Action action) => UniTask.NextFrame().ContinueWith(action).Forget();
    }
}
