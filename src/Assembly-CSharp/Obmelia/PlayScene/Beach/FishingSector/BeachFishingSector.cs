/*
 * Drives the beach's fishing sector: it prepares its spot objects, holds entry until an additively
 * loaded fishing tutorial scene reports done, and updates bubbles and tree visuals from today's
 * fishing clear count. Init initializes spot objects before the base setup, ApplyPlayData shows
 * them and pauses the move point's sequence, and Enter plays that sequence and wires the selection
 * effects. Exit and the clear event both detach those handlers, and the clear event also turns off
 * interaction and reruns RefreshTimely.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

namespace Obmelia.PlayScene.Beach.FishingSector
{
    public class BeachFishingSector : BeachSector, IPlayDataApply, ISubscriber, IHaveEnterCondition, ITimelyRefresh
    {
        [SerializeField]
        public SerializedDictionary<SetPointID, Transform> _setPoints;

        [Space]
        [SerializeField]
        public List<SortingGroup> _sortableObjects;
        [SerializeField]
        public List<SpotObject> _spotObjects;
        [SerializeField]
        public List<TreasureObject> _treasureObjects;
        [SerializeField]
        public List<SpriteRenderer> _fadeRenderers;
        [SerializeField]
        public List<Animator> _animators;

        [Space]
        [SerializeField]
        public MovePoint _mainSectorMovePoint;

        public Sequence? _sequence;
        public readonly List<ITimelyRefresh> TimelyRefreshes;

        public override string Name => FishingLocalizationData.TeaFarm;
        /// <summary>
        /// Copies the set points into a new int-keyed dictionary on every read.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints =>
            _setPoints.ToDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value);

        public override void Init(Beach beach, SectorID sectorID)
        {
            _spotObjects.ForEach(spotObject => spotObject.Init());
            base.Init(beach, sectorID);
        }

        public void ApplyPlayData()
        {
            _spotObjects.ForEach(spotObject => spotObject.Show());

            // The move point's sequence stays paused until Enter has finished waiting for the
            // tutorial.
            _mainSectorMovePoint.Sequence.Pause();
        }

        public void SubscribeObserver()
        {
            Observer.Subscribe(EventKey.BeachFishingSectorClear, () =>
            {
                Effects.HideEffect();
                _spotObjects.ForEach(spotObject =>
                {
                    // Removing a handler that was never added has no effect on a C# event, so this
                    // also works if the sector was never entered.
                    spotObject.OnSelected -= Effects.ShowEffect;
                    spotObject.OnDeselected -= Effects.HideEffect;
                    spotObject.Interactable = false;
                });
                _treasureObjects.ForEach(treasureObject => treasureObject.Interactable = false);

                _mainSectorMovePoint.Sequence.Pause();
                RefreshTimely();
            });
        }

        public bool CanEnter()
        {
            // Returns true unconditionally, so this sector never blocks a move in
            // Beach.CanMoveSector.
            return true;
        }

        public string CannotEnterReason()
        {
            return string.Empty;
        }

        public override Transform GetCharacterSetPoint(int setPointID)
        {
            // Each call creates a new GameObject placed exactly on the base set point, then
            // reparents it to the beach, which keeps that world position while making it follow
            // the beach's transform.
            var newTrans = new GameObject().transform;
            newTrans.SetParent(base.GetCharacterSetPoint(setPointID));
            newTrans.localPosition = Vector3.zero;
            newTrans.parent = _beach.transform;
            return newTrans;
        }

        public override async UniTask<bool> Enter()
        {
            VisualManager.I.Setup();

            // The key is reset to 0 before loading, and the loop yields each frame until the
            // tutorial scene writes a non-zero value, so Enter does not complete until then.
            PlayerPrefs.SetInt(PlayerPrefsKey.FishingTutorial, 0);
            SceneManager.LoadScene("FishingTutorial", LoadSceneMode.Additive);
            while (PlayerPrefs.GetInt(PlayerPrefsKey.FishingTutorial, 0) == 0)
            {
                await UniTask.Yield();
            }
            _mainSectorMovePoint.Sequence.Play();

            _spotObjects.ForEach(spotObject =>
            {
                spotObject.OnSelected += Effects.ShowEffect;
                spotObject.OnDeselected += Effects.HideEffect;
            });
            // Sorting groups are enabled only while the sector is entered; Exit disables them
            // again.
            _sortableObjects.ForEach(sortableObject => sortableObject.enabled = true);

            return true;
        }

        public override async UniTask<bool> Exit()
        {
            VisualManager.I.Setup(false);
            _spotObjects.ForEach(spotObject =>
            {
                spotObject.OnSelected -= Effects.ShowEffect;
                spotObject.OnDeselected -= Effects.HideEffect;
            });
            _sortableObjects.ForEach(sortableObject => sortableObject.enabled = false);
            return true;
        }

        public void RefreshTimely()
        {
            int std = GameManager.GlobalFishingLevelEffect.StdClearCount;
            int max = GameManager.GlobalFishingLevelEffect.MaxClearCount;
            int req = GameManager.GlobalFishingLevelEffect.ReqForClearCount;

            // With max at 5, a count of 5 or more upgrades every bubble, while a count of 3
            // degrades them.
            if (PlayData.TodayClearFishingCount >= max)
            {
                _spotObjects.ForEach(spotObject => spotObject.UpgradeBubble());
            }
            else
            {
                _spotObjects.ForEach(spotObject => spotObject.DegradeBubble());
            }

            _spotObjects.ForEach(spotObject => spotObject.RefreshStatus());
            _treasureObjects.ForEach(treasureObject => treasureObject.Show());

            // Only two exact counts change the tree: 0 shows the bare tree, a count equal to req
            // shows the fruited one, and any other count leaves the trees as they were.
            if (PlayData.TodayClearFishingCount == 0)
            {
                Effects.spaceTree.SetActive(true);
                Effects.fruitedSpaceTree.SetActive(false);
            }
            else if (PlayData.TodayClearFishingCount == req)
            {
                Effects.spaceTree.SetActive(false);
                Effects.fruitedSpaceTree.SetActive(true);
            }
        }
    }
}
