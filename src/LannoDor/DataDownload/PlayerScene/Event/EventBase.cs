/*
 * Stages a short living-room scene. Activate and Deactivate toggle _eventLivingRoom. Play shows
 * the coughing pose, swaps to the smiling one after two seconds, then waits through AskAboutHealth
 * and OfferCurry for two seconds each, about six seconds in all.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Spine.Unity;
using System;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Obmelia.PlayScene.Event
{
    public class MioSquidPorridgeStart : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventLivingRoom;

        [SerializeField] public GameObject _coughMio;
        [SerializeField] public GameObject _smileMio;

        /// <summary>
        /// Returning false keeps this event out of what the gallery can register.
        /// </summary>
        public override bool CanSet
        {
            get
            {
                return false;
            }
        }

        public override void Init(EventID eventID)
        {
            base.Init(eventID);
        }

        public override bool Activate()
        {
            _eventLivingRoom.SetActive(true);
            return true;
        }

        public override bool Deactivate()
        {
            _eventLivingRoom.SetActive(false);
            return true;
        }

        public override async UniTask Play(bool isGallery)
        {
            _coughMio.SetActive(true);
            _smileMio.SetActive(false);

            // Every wait uses destroyCancellationToken, so destroying the object ends Play by
            // cancellation at whichever wait is pending.
            await UniTask.WaitForSeconds(2f, cancellationToken:destroyCancellationToken);

            _coughMio.SetActive(false);
            _smileMio.SetActive(true);

            await AskAboutHealth();

            await OfferCurry();
        }

        public async UniTask AskAboutHealth()
        {
            await UniTask.WaitForSeconds(2f, cancellationToken: destroyCancellationToken);
        }

        public async UniTask OfferCurry()
        {
            await UniTask.WaitForSeconds(2f, cancellationToken: destroyCancellationToken);
            await ReactToCurry();
        }

        /// <summary>
        /// Has no body, so it completes at once and OfferCurry ends right after its own two-second
        /// wait.
        /// </summary>
        public static async UniTask ReactToCurry()
        {
        }
    }
}
