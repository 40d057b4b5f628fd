/*
 * Runs one story event: once the event base accepts activation, the objects in _timelyRefreshes
 * are refreshed in the background. Outside the gallery, Play waits a frame, runs a timed sequence
 * with one sound effect, sends a special-event signal to the game manager, then starts the shared
 * scenario. Gallery playback skips the delays, sound and signal.
 */
namespace Obmelia.PlayScene.Event
{
    using System;
    
    using Cysharp.Threading.Tasks;
    using UnityEngine;

    
    public class AsamiBorrowMoneyEnd : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventAsamiRoom;
        [SerializeField] public GameObject _happyAsami;
        [SerializeField] public GameObject _standingPlayer;
        [SerializeField] public GameObject _chewAsami;
        
        [Space]
        [SerializeField] public GameObject[] _timelyRefreshes;
        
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
            
            // Not awaited, so Activate returns true while the refresh may still be running.
            RefreshGameObjects(_timelyRefreshes).Forget();
            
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

        /// <summary>
        /// Outside the gallery, the scenario starts after one frame plus about 7.33 seconds: 2 s,
        /// the sound, 2 s, then 3 s and 0.33 s in FinishDirection.
        /// </summary>
        public override async UniTask Play(bool isGallery)
        {
            if (isGallery == false)
            {
                await WaitNextFrame();
                await PlayDirection();
            }
            await PlayScenario(isGallery);
        }

        public async UniTask PlayDirection()
        {
            await UniTask.Delay(TimeSpan.FromSeconds(2f));

            SoundManager.Instance.PlayClip(57, SoundManager.Channel.SE, transform);
            
            await UniTask.Delay(TimeSpan.FromSeconds(2f));

            await FinishDirection();
        }
        
        public async UniTask FinishDirection()
        {
            await UniTask.Delay(TimeSpan.FromSeconds(3f));
            
            await UniTask.Delay(TimeSpan.FromSeconds(0.33f));
            
            // Sent only after every delay has finished, so PlayScenario in Play begins right after
            // this signal.
            GameManager.Instance.SpecialEvent("AsamiBorrowMoneys");
        }
        
        /// <summary>
        /// Yields once to UniTask's player loop so that the direction starts on a later frame.
        /// </summary>
        public static async UniTask WaitNextFrame()
        {
            await UniTask.Yield();
        }
    }
}
