/*
 * Plays a treasure cutscene at the player's home object. After the optional sound sequence, Play
 * awaits the garden task, hides the home object, stops the fox cloud particles and starts stage
 * cleanup, the last two without awaiting. Activate and Deactivate toggle the home object together
 * with the shared _activated flag. ResetStage drops the camera's second target and despawns stage
 * objects.
 */
using System.Threading;
using Com.LuisPedroFonseca.ProCamera2D;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class TreasureEvent02_3 : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventPlayerHome;
        [SerializeField] public GameObject _fox;

        [Space]
        [SerializeField] public ParticleSystem _foxCloudEffect;
        [SerializeField] public AudioClip _cloudAudioClip;

        public override bool CanSet => true;

        public override void Init(EventID eventID)
        {
            base.Init(eventID);
        }

        /// <summary>
        /// Returns false and changes nothing when the event is already active.
        /// </summary>
        public override bool Activate()
        {
            if (_activated)
                return false;
            _eventPlayerHome.SetActive(true);
            _activated = true;

            return true;
        }

        public override bool Deactivate()
        {
            if (!_activated)
                return false;
            _eventPlayerHome.SetActive(false);
            _activated = false;

            return true;
        }

        public override async UniTask Play(bool isGallery)
        {
            _eventPlayerHome.SetActive(true);
            CancellationToken token = this.GetCancellationTokenOnDestroy();

            // The sound effects and the start delay run only outside gallery mode.
            if (!isGallery)
            {
                if (AudioManager.Instantiated)
                    AudioManager.Instance.PlayTreasure02EventSE();
                await UniTask.Delay(TreasureUtility.PLAY_TREASURE_02_EVENT_START_DELAY_IN_MILLISECONDS);
                if (AudioManager.Instantiated)
                    AudioManager.Instance.PlayTreasureEventSE();
            }

            await TreasureUtility.TreasureEvent02_InGardenTask(_eventPlayerHome, isGallery);
            _eventPlayerHome.SetActive(false);

            // StopEffects has no await and finishes at once. ClearStageObjects completes a frame
            // later, after Play has returned.
            StopEffects();
            ClearStageObjects();
        }

        public async UniTask StopEffects()
        {
            _foxCloudEffect.Stop();
        }

        public async UniTask ClearStageObjects()
        {
            // Moving this object to the scene root keeps it out of the destroy loop below, even if
            // it was under wis.
            this.transform.parent = null;

            await UniTask.NextFrame();

            // Every child of wis except the home object is destroyed; Destroy is deferred to the
            // end of the frame, so iterating while destroying is not disturbed.
            foreach (Transform child in wis.transform)
                if (child.gameObject != _eventPlayerHome)
                    GameObject.Destroy(child.gameObject);
        }

        /// <summary>
        /// Returns at once when no ProCamera2D exists, and otherwise requires a camera target at
        /// index 1.
        /// </summary>
        public static async UniTask ResetStage()
        {
            if (!ProCamera2D.Exists)
                return;

            ProCamera2D.Instance.RemoveCameraTarget(ProCamera2D.Instance.CameraTargets[1].TargetTransform);

            EnemyManager.DespawnAll();
            GimmickManager.Instance.Activates.DespawnAll();
            PlaySceneObjectManager.Instance.Activates.DespawnAll();
            ExplorerBackground.Instance.ResetTilemaps();
        }
    }
}
