/*
 * Drives the end of the Takane mackerel-rice kitchen event and holds scene references and fixed
 * positions for the characters and chairs. Init starts the base setup without waiting for it, and
 * Play refreshes objects before fading.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class TakaneMackerelRiceEnd : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventKitchen;

        [SerializeField] public GameObject _standTakane;

        [SerializeField] public GameObject _standPlayer;

        [SerializeField] public GameObject _sitTakane;

        [SerializeField] public GameObject _sitPlayer;

        [SerializeField] public GameObject _playerChair;

        [SerializeField] public GameObject _takaneChair;

        [SerializeField] public GameObject[] _rices;
        
        [Space] [SerializeField] public GameObject[] _timelyRefreshes;

        /// <summary>
        /// Stand and sit positions differ only on z, 1.5 against 0.58, a gap of 0.92.
        /// </summary>
        public readonly Vector3 StandPosition = new(0f, 0f, 1.5f);

        public readonly Vector3 SitPosition = new(0f, 0f, 0.58f);

        /// <summary>
        /// Chair-in and chair-out share an x of -0.3 and differ by 0.4 on z, 2.1 against 2.5.
        /// </summary>
        public readonly Vector3 TakaneChairInPosition = new(-0.3f, 0f, 2.1f);

        public readonly Vector3 TakaneChairOutPosition = new(-0.3f, 0f, 2.5f);

        public override bool CanSet
        {
            get { return false; }
        }

        public override void Init(EventID eventID)
        {
            // Fire-and-forget: Init returns before the task from Setting has finished.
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
            await TimelyRefresh();
            await InitializeFade(isGallery);
        }

        public async UniTask TimelyRefresh()
        {
            await RefreshGameObjects(_timelyRefreshes);
        }
    }
}
