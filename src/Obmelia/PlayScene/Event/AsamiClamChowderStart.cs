/*
 * Opens the kitchen story event. Outside the gallery, Play waits a frame, runs a timed sequence
 * with two sound effects half a second apart, and sends a special-event signal to the game manager
 * before starting the shared scenario. Gallery playback skips all of that and starts the scenario
 * at once. Activation and deactivation return whatever the base reports, with no extra steps.
 */
namespace Obmelia.PlayScene.Event
{
    using System;
    
    using Cysharp.Threading.Tasks;
    using UnityEngine;

    
    public class AsamiClamChowderStart : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventKitchen;
        [SerializeField] public GameObject _surprisedAsami;
        [SerializeField] public GameObject _brokenDish;
        [SerializeField] public GameObject _standingPlayer;
        [SerializeField] public GameObject[] _chairs;
        
        [Space]
        [SerializeField] public GameObject _sitCloseEyeAsami;
        [SerializeField] public GameObject _sitOpenEyeAsami;
        [SerializeField] public GameObject _sitPlayer;
        
        public readonly Vector3 StandPosition = new(0, 3.26f, 0f);
        public readonly Vector3 SitPosition = new(0, 2.27f, 0f);
        
        /// <summary>
        /// The event can be set only once the base state is Complete.
        /// </summary>
        public override bool CanSet => State == EventState.Complete;
        
        public override void Init(EventID eventID)
        {
            base.Init(eventID);
        }

        public override bool Activate()
        {
            bool result = base.Activate();

            if (result == false)
            {
                return result;
            }
            
            return result;
        }
        
        public override bool Deactivate()
        {
            bool result = base.Deactivate();
            
            if (result == false)
            {
                return result;
            }

            return result;
        }

        public override async UniTask Play(bool isGallery)
        {
            if (isGallery == false)
            {
                await WaitNextFrame();
                await PlayDirection();
            }
            await PlayScenario(isGallery);
        }

        /// <summary>
        /// Sound 49 plays at 3.25 s and sound 50 at 3.75 s. After 2 s more, FinishDirection adds 3
        /// s and 0.33 s, so the scenario starts about 9.08 seconds after the first frame.
        /// </summary>
        public async UniTask PlayDirection()
        {
            await UniTask.Delay(TimeSpan.FromSeconds(3.25f));

            SoundManager.Instance.PlayClip(49, SoundManager.Channel.SE, transform);

            await UniTask.Delay(TimeSpan.FromSeconds(0.5f));

            SoundManager.Instance.PlayClip(50, SoundManager.Channel.SE, transform);
            
            await UniTask.Delay(TimeSpan.FromSeconds(2f));
            
            await FinishDirection();
        }
        
        public async UniTask FinishDirection()
        {
            await UniTask.Delay(TimeSpan.FromSeconds(3f));
            
            // The two delays simply add up before the signal: 3.33 s in total.
            await UniTask.Delay(TimeSpan.FromSeconds(0.33f));
            
            GameManager.Instance.SpecialEvent("AsamiClamChowderStart");
        }
        
        /// <summary>
        /// Yields once to UniTask's player loop so that the timed sequence begins on a later frame.
        /// </summary>
        public static async UniTask WaitNextFrame()
        {
            await UniTask.Yield();
        }
    }
}
