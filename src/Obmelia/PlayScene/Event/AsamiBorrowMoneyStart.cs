/*
 * Runs the opening of a story event. Outside the gallery, Play waits a frame, runs a timed
 * sequence with one sound effect and sends a special-event signal to the game manager. In both
 * modes it then swaps Asami's pose objects and starts the shared scenario. Activation adds nothing
 * to the base checks, and the event can be set only once the base state is Complete.
 */
namespace Obmelia.PlayScene.Event
{
    using System;
    
    using Cysharp.Threading.Tasks;
    using UnityEngine;

    
    public class AsamiBorrowMoneyStart : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventLivingRoom;
        [SerializeField] public GameObject _boringAsami;
        [SerializeField] public GameObject _turnedOnTV;
        [SerializeField] public GameObject _shoesTV;
        [SerializeField] public GameObject _headUpAsami;
        [SerializeField] public GameObject _turnHeadAsami;
        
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
            
            // Runs in both modes, so the scenario always opens with the turned-head object shown
            // and the head-up one hidden. Neither reference is null-checked, so both must be
            // assigned in the Inspector.
            _headUpAsami.SetActive(false);
            _turnHeadAsami.SetActive(true);
            await PlayScenario(isGallery);
        }
        
        public async UniTask PlayDirection()
        {
            // The direction lasts 8.33 seconds in total: 5 s before the sound, 2 s after it, then
            // 1 s and 0.33 s in FinishDirection.
            await UniTask.Delay(TimeSpan.FromSeconds(5f));
    
            SoundManager.Instance.PlayClip(33, SoundManager.Channel.SE, transform);
            
            await UniTask.Delay(TimeSpan.FromSeconds(2f));
            
            await FinishDirection();
        }
        
        public async UniTask FinishDirection()
        {
            await UniTask.Delay(TimeSpan.FromSeconds(1f));
            
            await UniTask.Delay(TimeSpan.FromSeconds(0.33f));
            
            // Sent only after all delays, just before Play switches the pose objects.
            GameManager.Instance.SpecialEvent("AsamiBorrowMoneyStart");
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
