/*
 * Drives the start of the Takane living-room TV event, forwarding Init, Activate and Deactivate to
 * the base class. Unlike the matching end event, Play only runs the fade and refreshes no objects
 * first.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class TakaneLivingRoomTVStart : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventLivingRoom;

        public override bool CanSet
        {
            get { return false; }
        }

        public override void Init(EventID eventID)
        {
            Setting(eventID);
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
