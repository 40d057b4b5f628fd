/*
 * Runs one shrine sector, the backyard, which switches between Inactive and Active. Init and
 * RefreshTimely set the per-time visuals: fade tint, the leaves matching the current time and
 * lights on a timer phase. Init also hooks hover and interact callbacks onto each spot object.
 * Enter and Exit flip State, toggle whether the objects can be clicked and await the shared
 * _sequence that BuildSequence creates. The show and hide sequences fade the main sector move
 * point in or out and reorder sorting relative to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.Shrine.Backyard.FoxGirl;
using PathCreation;
using UnityEngine;
using UnityEngine.Rendering;

namespace Obmelia.PlayScene.Shrine.Backyard
{
    public class ShrineBackyard : ShrineSector, IHaveEnterCondition, ITimelyRefresh
    {
        /// <summary>
        /// Set points keyed by SetPointID; the SetPoints property re-keys them by int.
        /// </summary>
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints;

        [Space]
        [SerializeField] public List<SortingGroup> _sortableObjects;
        /// <summary>
        /// Interactable only while State is Active; Enter, Exit and RefreshTimely all keep that
        /// rule.
        /// </summary>
        [SerializeField] public List<SpotObject> _spotObjects;
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;
        /// <summary>
        /// Only the entry whose TimeID equals the timer's current time is left active.
        /// </summary>
        [SerializeField] public SerializedDictionary<TimeID, GameObject> _leaves;
        [SerializeField] public List<GameObject> _lights;

        [Space]
        [SerializeField] public MovePoint _mainSectorMovePoint;

        #region 애니메이션 관련
        /// <summary>
        /// Filled by BuildSequence and played by both Enter and Exit, which await it.
        /// </summary>
        public Sequence _sequence;
        #endregion

        public readonly List<ITimelyRefresh> TimelyRefreshes = new();
        
        public override string Name => Localize.GetId("COMMON-Shrine");
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(keyValuePair => (int) keyValuePair.Key, keyValuePair => keyValuePair.Value);

        public override void Init(Shrine shrine, SectorID sectorID)
        {
            base.Init(shrine, sectorID);

            // False while OutsidePlayer is set; otherwise true in the second half of each 3-unit
            // cycle. For example, TimePlayer 4.0 gives 1.0, so false, and 5.0 gives 2.0, so true.
            var insideTimer = Obmelia.Timer.Instance.OutsidePlayer ? false : Obmelia.Timer.Instance.TimePlayer % 3f >= 1.5f;

            _spotObjects.ForEach(spotObject => {
                // Hover shows shortcut 3 on the parent Spot and leaving clears it; an interaction
                // only logs the object's type.
                spotObject.onInteractObject = _ => Obmelia.Log.Message(_.GetType());
                spotObject.onPointerEnterObject = _ => _shrine.GetComponentInParent<Spot>().ShowShortCut(3);
                spotObject.onPointerExitObject = _ => _shrine.GetComponentInParent<Spot>().ClearShortCut();
            });
            _fadeRenderers.ForEach(renderer => renderer.color = _shrine.GetComponentInParent<Spot>().BackgroundColor);
            _leaves.ForEach((timeID, leaves) => leaves.SetActive(Obmelia.Timer.Instance.CurrentTime == timeID));
            _lights.ForEach(light => light.SetActive(insideTimer));
        }

        public override Transform GetCharacterSetPoint(int setPointID) =>
            SetPoints.TryGetValue(setPointID, out var findTransform) ? findTransform : null;

        /// <summary>
        /// Entry is allowed only from Inactive, and no refusal reason is given.
        /// </summary>
        public bool CanEnter() => State == ShrineState.Inactive;
        public string CannotEnterReason() => null;

        public override async UniTask<bool> Enter()
        {
            if (State != ShrineState.Inactive) return false;

            // State flips before base.Enter is awaited, so a second Enter during the await fails
            // the guard.
            State = ShrineState.Active;

            await base.Enter();
            _spotObjects.ForEach(spotObject => spotObject.IsInteractable = true);

            await _sequence.SetUpdate(true).Play();

            return true;
        }
        public override async UniTask<bool> Exit()
        {
            if (State != ShrineState.Active) return false;

            State = ShrineState.Inactive;

            // Interaction is cut before base.Exit, the reverse of Enter's order, so nothing can be
            // clicked while leaving.
            _spotObjects.ForEach(spotObject => spotObject.IsInteractable = false);
            await base.Exit();
            
            await _sequence.SetUpdate(true).Play();
            
            return true;
        }
        
        public void RefreshTimely()
        {
            var insideTimer = Obmelia.Timer.Instance.OutsidePlayer ? false : Obmelia.Timer.Instance.TimePlayer % 3f >= 1.5f;

            _spotObjects.ForEach(spotObject => spotObject.IsInteractable = State == ShrineState.Active);
            _fadeRenderers.ForEach(renderer => renderer.color = _shrine.GetComponentInParent<Spot>().BackgroundColor);
            _leaves.ForEach((timeID, leaves) => leaves.SetActive(Obmelia.Timer.Instance.CurrentTime == timeID));
            _lights.ForEach(light => light.SetActive(insideTimer));
        }
        
        public Sequence CreateShowSequence()
        {
            var sequence = DOTween.Sequence();
            sequence.Join(
                DOTween.Sequence()
                    .AppendInterval(0f).AppendCallback(() =>
                    {
                        // Objects above the move point's body in world y get sorting order 2, all
                        // others 0.
                        _sortableObjects.ForEach(renderer => renderer.sortingOrder =
                            renderer.transform.position.y > _mainSectorMovePoint.Body.position.y ? 2 : 0);
                        _mainSectorMovePoint.IsInteractable = true;
                        _mainSectorMovePoint.Show();
                        _mainSectorMovePoint.ApplyLocalizeData().Forget();
                    })
                    .Append(
                        DOTween.Sequence()
                            .SetDelay(0.1f)
                            .Append(_mainSectorMovePoint.Fade(true))
                    )
            );

            return sequence;
        }

        public Sequence CreateHideSequence()
        {
            var sequence = DOTween.Sequence();
            sequence.Join(
                DOTween.Sequence()
                    .AppendInterval(0f).AppendCallback(() =>
                    {
                        // Interaction is cut at the start, before the fade-out and the Hide call.
                        _mainSectorMovePoint.IsInteractable = false;
                    })
                    .Append(
                        DOTween.Sequence()
                            .Append(_mainSectorMovePoint.Fade(false))
                            .AppendCallback(_mainSectorMovePoint.Hide)
                    )
            );

            return sequence;
        }
        
        /// <summary>
        /// Rebuilds _sequence from parallel parts. The indicator returns to its local origin over
        /// the configured duration, and the first sortable object, if any, moves to local (-1,0,0)
        /// over 7s. At the same time the move point is hidden. A reveal group, set to start after a
        /// 6.5s delay, re-sorts objects against the move point and fades it back in.
        /// </summary>
        public void BuildSequence()
        {
            _sequence = DOTween.Sequence();
            _sequence.Join(_shrine.DefaultIndicator.transform.DOLocalMove(Vector3.zero,
                Singleton<Global.Config.Config>.Instance.ChangeMovePointDuration));

            // With no sortable objects a null tween is appended in place of the move.
            _sequence.Join(
                    DOTween.Sequence().Append(_sortableObjects.Count > 0 ? _sortableObjects[0].transform.DOLocalMove(new Vector3(-1f, 0f, 0f), 7f) : null))
                .Join(DOTween.Sequence()
                    .AppendInterval(0f).AppendCallback(() =>
                    {
                        _mainSectorMovePoint.IsInteractable = false;
                    })
                    .Append(_mainSectorMovePoint.Fade(false))
                    .AppendCallback(_mainSectorMovePoint.Hide))
                .Join(DOTween.Sequence().Append(DOTween.Sequence()
                    .AppendInterval(0f).AppendCallback(() =>
                    {
                        _sortableObjects.ForEach(renderer => renderer.sortingOrder =
                            renderer.transform.position.y > _mainSectorMovePoint.Body.position.y ? 2 : 0);
                        _mainSectorMovePoint.IsInteractable = true;
                        _mainSectorMovePoint.Show();
                        _mainSectorMovePoint.ApplyLocalizeData().Forget();
                    })
                    .Append(
                        DOTween.Sequence()
                            .SetDelay(0.1f)
                            .Append(_mainSectorMovePoint.Fade(true))
                    )
                ).Pause().SetDelay(6.5f).Play());
        }
    }
}
