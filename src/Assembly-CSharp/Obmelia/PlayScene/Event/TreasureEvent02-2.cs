/*
 * Plays a shrine treasure cutscene. The shine timeline is skipped in gallery mode, or when the
 * player's recorded treasures are anything other than exactly this one. Afterwards Play hides the
 * shrine and starts effect shutdown and stage cleanup without awaiting them. Activate and
 * Deactivate toggle the shrine together with the _activated flag. The static ResetStage drops the
 * camera's second target and despawns enemies, gimmicks and scene objects before resetting the
 * tilemaps.
 */
using System.Threading;
using Com.LuisPedroFonseca.ProCamera2D;
using Cysharp.Threading.Tasks;
using Sirenix.Utilities;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class TreasureEvent02_2 : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventShrine;
        [SerializeField] public GameObject _standPlayer;
        [SerializeField] public GameObject _itemPlayer;
        [SerializeField] public GameObject _fox;
        /// <summary>
        /// Play compares this with the recorded treasure ids to decide whether the shine timeline
        /// runs.
        /// </summary>
        [SerializeField] public int treasureId;

        [Space]
        [SerializeField] public ParticleSystem _foxCloudEffect;
        [SerializeField] public AudioClip _cloudAudioClip;
        [SerializeField] public ParticleSystem _foxMagicEffect;
        [SerializeField] public AudioClip _magicAudioClip;
        [SerializeField] public ParticleSystem[] _blingEffects;

        [Space]
        [SerializeField] public GameObject[] _timelyRefreshes;

        public override bool CanSet => true;

        public override void Init(EventID eventID)
        {
            base.Init(eventID);
        }

        /// <summary>
        /// Returns false and changes nothing when already active.
        /// </summary>
        public override bool Activate()
        {
            if (_activated)
                return false;
            _eventShrine.SetActive(true);
            _activated = true;

            return true;
        }

        /// <summary>
        /// Returns false and changes nothing when already inactive.
        /// </summary>
        public override bool Deactivate()
        {
            if (!_activated)
                return false;
            _eventShrine.SetActive(false);
            _activated = false;

            return true;
        }

        public override async UniTask Play(bool isGallery)
        {
            _eventShrine.SetActive(true);
            CancellationToken token = this.GetCancellationTokenOnDestroy();

            // The two sound effects and the delay between them only happen outside gallery mode.
            if (!isGallery)
            {
                if (AudioManager.Instantiated)
                    AudioManager.Instance.PlayTreasure02EventSE();
                await UniTask.Delay(TreasureUtility.PLAY_TREASURE_02_EVENT_START_DELAY_IN_MILLISECONDS);
                if (AudioManager.Instantiated)
                    AudioManager.Instance.PlayTreasureEventSE();
            }

            // True when more than one treasure id is recorded, or when exactly one is recorded and
            // it differs from treasureId. Example with treasureId 7: records [7] or [] give false,
            // so the timeline can play; [3] or [7, 9] give true.
            bool doNotPlayTimeline = 1 < PlayerData.Instance.PlayRecords.treasureIds.Length ||
                                     (PlayerData.Instance.PlayRecords.treasureIds.Length == 1 &&
                                      PlayerData.Instance.PlayRecords.treasureIds[0] != treasureId);

            await TreasureUtility.TreasureEvent02_ShineShrineTask(_eventShrine, doNotPlayTimeline || isGallery);
            _eventShrine.SetActive(false);

            // Not awaited. StopEffects contains no await and finishes at once, while
            // ClearStageObjects completes one frame after Play returns.
            StopEffects();
            ClearStageObjects();
        }

        public async UniTask StopEffects()
        {
            _foxCloudEffect.Stop();
            _foxMagicEffect.Stop();
            _blingEffects.ForEach(delegate(ParticleSystem blingEffect) { blingEffect.Stop(); });
        }

        public async UniTask ClearStageObjects()
        {
            // Detaching to the scene root keeps this object out of the destroy loop below, even if
            // it was a child of wis.
            this.transform.parent = null;

            await UniTask.NextFrame();

            // wis is read after the frame wait. Destroy is deferred to the end of the frame, so
            // the iteration is not disturbed and only the shrine is kept.
            foreach (Transform child in wis.transform)
                if (child.gameObject != _eventShrine)
                    GameObject.Destroy(child.gameObject);
        }

        /// <summary>
        /// Does nothing without a ProCamera2D, and otherwise needs at least two camera targets
        /// because it removes the one at index 1.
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
