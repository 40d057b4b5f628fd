/*
 * Drives the end of the Takane living-room TV event. Init registers the event ID with the base
 * class, Activate and Deactivate forward to it, and Play refreshes objects and then fades.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class TakaneLivingRoomTVEnd : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventLivingRoom;

        [Space] [SerializeField] public GameObject[] _timelyRefreshes;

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
            // Awaited first so every object in _timelyRefreshes is refreshed before the fade
            // begins.
            await TimelyRefresh();
            await InitializeFade(isGallery);
        }

        public async UniTask TimelyRefresh()
        {
            await RefreshGameObjects(_timelyRefreshes);
        }
    }
}
