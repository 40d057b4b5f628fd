/*
 * Runs a treasure event built around a shrine object: Activate and Deactivate toggle the shrine's
 * visibility, guarded by the inherited _activated flag, and Play shows it, plays sound effects
 * outside gallery mode, awaits the shrine's shine animation from TreasureUtility, then hides it
 * and starts stage cleanup. A separate static ResetStage tears down camera targets, enemies,
 * gimmicks, scene objects and tilemaps.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class TreasureEvent02_4 : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventShrine;

        [Space]
        [SerializeField] public GameObject _emptyEma;
        [SerializeField] public GameObject _centerYoshiko;
        [SerializeField] public GameObject _centerPlayer;
        public readonly Vector3 CenterSpotPosition = new(0f, 4.25f, 50f);

        [Space]
        [SerializeField] public GameObject _hangedEma;
        [SerializeField] public GameObject _emaYoshiko;
        [SerializeField] public GameObject _emaPlayer;
        public readonly Vector3 EmaSpotPosition = new(-4.88f, 8.4f, 2.5f);

        [Space]
        [SerializeField] public GameObject[] _timelyRefreshes;
        [SerializeField] public AudioClip _fixAudioClip;

        public override bool CanSet => true;

        public override void Init(EventID eventID)
        {
            base.Init(eventID);
        }

        public override bool Activate()
        {
            if (_activated)
                return false;
            _eventShrine.SetActive(true);
            _activated = true;

            return true;
        }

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

            // In gallery mode both sound effects and the start delay are skipped, so the shine
            // starts at once.
            if (!isGallery)
            {
                if (AudioManager.Instantiated)
                    AudioManager.Instance.PlayTreasure02EventSE();
                await UniTask.Delay(TreasureUtility.PLAY_TREASURE_02_EVENT_START_DELAY_IN_MILLISECONDS);
                if (AudioManager.Instantiated)
                    AudioManager.Instance.PlayTreasureEventSE();
            }

            await TreasureUtility.TreasureEvent02_ShineShrineTask(_eventShrine, isGallery);
            _eventShrine.SetActive(false);

            // Neither call is awaited: HideEmptyEma finishes at once since it has no await, while
            // ClearStageObjects only detaches this object before Play returns and destroys
            // children a frame later.
            HideEmptyEma();
            ClearStageObjects();
        }

        public async UniTask HideEmptyEma()
        {
            _emptyEma.SetActive(false);
        }

        public async UniTask ClearStageObjects()
        {
            // Detaches this component's object from its parent before the one-frame wait.
            this.transform.parent = null;

            await UniTask.NextFrame();

            // Every child of wis is destroyed except _eventShrine.
            foreach (Transform child in wis.transform)
                if (child.gameObject != _eventShrine)
                    GameObject.Destroy(child.gameObject);
        }

        public static async UniTask ResetStage()
        {
            // Without a ProCamera2D instance nothing is reset at all, including enemies and
            // tilemaps.
            if (!ProCamera2D.Exists)
                return;

            // Assumes at least two camera targets; the one at index 1 is removed.
            ProCamera2D.Instance.RemoveCameraTarget(ProCamera2D.Instance.CameraTargets[1].TargetTransform);

            EnemyManager.DespawnAll();
            GimmickManager.Instance.Activates.DespawnAll();
            PlaySceneObjectManager.Instance.Activates.DespawnAll();
            ExplorerBackground.Instance.ResetTilemaps();
        }
    }
}
