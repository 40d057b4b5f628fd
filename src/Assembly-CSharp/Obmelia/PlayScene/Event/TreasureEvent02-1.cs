/*
 * Runs a treasure cutscene around a shrine object. Activate and Deactivate toggle the shrine's
 * visibility together with the shared _activated flag. Play shows the shrine, optionally plays two
 * sound effects separated by a delay, and awaits the shrine shine task. It then starts tree-fire
 * relocation and stage cleanup without awaiting them, and both of those work on the objects held
 * in wip, wiq, wir and wis. The static ResetStage drops the camera's second target and despawns
 * enemies, gimmicks and scene objects before resetting the tilemaps.
 */
using System.Collections.Generic;
using System.Threading;
using Com.LuisPedroFonseca.ProCamera2D;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class TreasureEvent02_1 : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventShrine;

        public override bool CanSet => true;

        public override void Init(EventID eventID)
        {
            base.Init(eventID);
        }

        /// <summary>
        /// Returns false and changes nothing when already active, so repeated calls are harmless
        /// and the result tells the caller whether the state changed.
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
        /// Mirrors Activate: returns false and changes nothing when already inactive.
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

            // The sound effects and the start delay only run outside gallery mode; in gallery mode
            // the shine task starts at once.
            if (!isGallery)
            {
                if (AudioManager.Instantiated)
                    AudioManager.Instance.PlayTreasure02EventSE();
                await UniTask.Delay(TreasureUtility.PLAY_TREASURE_02_EVENT_START_DELAY_IN_MILLISECONDS);
                if (AudioManager.Instantiated)
                    AudioManager.Instance.PlayTreasureEventSE();
            }

            await TreasureUtility.TreasureEvent02_ShineShrineTask(_eventShrine, isGallery);
            // Neither call is awaited. MoveTreeFires contains no await and finishes before the
            // next line runs. ClearStageObjects runs up to its NextFrame wait and completes a
            // frame later, after Play has returned.
            MoveTreeFires();
            ClearStageObjects();
        }

        public async UniTask MoveTreeFires()
        {
            // Each of the three scans keeps at most the first child named sacred_tree_fire_B1,
            // because the Count check fails once one entry has been added.
            List<Transform> targetTransforms = new();
            foreach (Transform child in wip)
                if (targetTransforms.Count == 0 && child.gameObject.name == "sacred_tree_fire_B1")
                    targetTransforms.Add(child);
            
            List<int> targetTrees = new();
            List<int> targetBlocks = new();
            foreach (Transform child in wiq)
                if (targetTrees.Count == 0 && child.gameObject.name == "sacred_tree_fire_B1")
                    targetTrees.Add(child.GetSiblingIndex());
            
            foreach (Transform child in wir)
                if (targetBlocks.Count == 0 && child.gameObject.name == "sacred_tree_fire_B1")
                    targetBlocks.Add(child.GetSiblingIndex());

            // The same transform is moved twice, first under the match in wiq and then under the
            // match in wir, so when both exist it ends under wir. Example: matches at sibling 2 in
            // wiq and 4 in wir leave it at the origin of wir.GetChild(4). Assigning parent keeps
            // the world position, which is why localPosition is zeroed afterwards.
            foreach (int siblingIndex in targetTrees)
            {
                targetTransforms[^1].parent = wiq.GetChild(siblingIndex);
                targetTransforms[^1].localPosition = Vector3.zero;
            }

            foreach (int siblingIndex in targetBlocks)
            {
                targetTransforms[^1].parent = wir.GetChild(siblingIndex);
                targetTransforms[^1].localPosition = Vector3.zero;
            }
        }

        public async UniTask ClearStageObjects()
        {
            // wis is read once here, and this captured reference is what the loop after the frame
            // wait walks.
            GameObject p = wis;
            _eventShrine.transform.parent = wis.transform;
            _eventShrine.transform.localPosition = new Vector3(0f, 0f, 4.88f);
            // Detaching to the scene root keeps this object out of the destroy loop below, even if
            // it was a child of wis.
            this.transform.parent = null;

            await UniTask.NextFrame();

            // Destroy is deferred to the end of the frame, so destroying children while iterating
            // the transform does not disturb the loop. The shrine and any child named
            // sacred_tree_fire_B1_variant(Clone) are kept.
            foreach (Transform child in p.transform)
                if (child.gameObject != _eventShrine)
                {
                    if (child.gameObject.name != "sacred_tree_fire_B1_variant(Clone)")
                        GameObject.Destroy(child.gameObject);
                }
        }

        /// <summary>
        /// Does nothing when no ProCamera2D exists. Otherwise it needs at least two camera targets,
        /// since it removes the one at index 1.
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
