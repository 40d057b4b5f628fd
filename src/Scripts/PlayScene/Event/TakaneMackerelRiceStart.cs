/*
 * Drives the start of the Takane mackerel-rice event from the living room and holds references to
 * alternate character poses. Play only runs the fade and refreshes nothing first.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class TakaneMackerelRiceStart : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventLivingRoom;

        [SerializeField] public GameObject _watchingTVTakane;

        [SerializeField] public GameObject _lookPlayerTakane;

        [SerializeField] public GameObject _lookForwardPlayer;

        [SerializeField] public GameObject _lookRightPlayer;

        /// <summary>
        /// Always false for this event.
        /// </summary>
        public override bool CanSet
        {
            get { return false; }
        }

        public override void Init(EventID eventID)
        {
            // The task from Setting is not awaited, so Init can return while that setup is still
            // running.
            Setting(eventID).Forget();
        }

        public override bool Activate()
        {
            return Activation();
        }

        public override bool Deactivate()
        {
            return Deactivation();
        }

        public override async UniTask Play(bool isGallery)
        {
            await InitializeFade(isGallery);
        }
    }
}
