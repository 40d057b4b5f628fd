using System.Threading;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // What the event scenes of the Tsumi list keep: their background and music, their running sequence and their cancellation
    public abstract partial class MonoBehaviourEventBase
    {
        public class EventSceneData
        {
            public GameObject BG;
            public int CurrentBGM;
        }

        public readonly EventSceneData Data = new();
        /// <summary>
        /// Null until a scene sets it. CancelActionTop then does nothing.
        /// </summary>
        public Sequence _Sequence;

        /// <summary>
        /// Unity's token, cancelled when this component is destroyed.
        /// </summary>
        public CancellationToken C_DESTROY_TOKEN => destroyCancellationToken;

        // The scene's running sequence stops (its top action is cancelled)
        public void CancelActionTop() => _Sequence?.Kill();
    }
}
