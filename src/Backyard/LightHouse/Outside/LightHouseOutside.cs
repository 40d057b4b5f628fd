/*
 * Runs the outside sector of the lighthouse scene. Init wires the cleaning component and two
 * custom-event handlers, adds itself and three treasures to TimelyRefreshes, and builds a looping
 * tween sequence that bobs the sector and pulses two fade renderers. Enter and Exit restart and
 * pause that sequence, toggle the backyard entry point and the sorting groups, and Exit also
 * slides the sector to the center point and back. Show plays a sway animation on enabled sorting
 * groups. Init must run first, because the other methods use _sequence and index into the lists it
 * relies on.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Linq;
using DG.Tweening;
using MalbersAnimations.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;

namespace Obmelia.PlayScene.LightHouse.Outside
{
    public class LightHouseOutside : LightHouseSector, IPlayDataApply, ITimelyRefresh
    {
        #region Default

        /// <summary>
        /// Keyed by the SetPointID enum; the SetPoints property converts these keys to int for the
        /// base class.
        /// </summary>
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints;
        [Space]
        [SerializeField] public LightHouseCleaning _cleaning;
        
        [Space]
        [SerializeField] public List<SortingGroup> _sortableObjects;
        /// <summary>
        /// Init and Show index these lists directly, so _treasureObjects needs at least five
        /// entries and _fadeRenderers at least six, or an index exception is thrown.
        /// </summary>
        [SerializeField] public List<SpotObject> _spotObjects;
        [SerializeField] public List<ShiningObjectBase> _shiningObjects;
        [SerializeField] public List<TreasureObject> _treasureObjects;
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;
        
        [Space]
        [SerializeField] public MovePoint _townMovePoint;
        [SerializeField] public MovePoint _backyardMovePoint;

        /// <summary>
        /// Built in Init, restarted by Enter and paused by Exit.
        /// </summary>
        public Sequence _sequence;

        /// <summary>
        /// Holds this sector and treasures 1, 3 and 4 after Init; treasure 0 is removed once
        /// cleaning completes.
        /// </summary>
        public readonly List<ITimelyRefresh> TimelyRefreshes = new();
        
        #endregion


        #region Implementation

        public override string Name => "Outside";
        /// <summary>
        /// A new dictionary is built on every access, so each GetCharacterSetPoint call copies the
        /// whole map.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value);

        public override void Init(LightHouse lightHouse, SectorID sectorID)
        {
            base.Init(lightHouse, sectorID);
            _cleaning.Init(lightHouse);
            
            // On the start event, calls the player inventory's GetItem for the spray and discards
            // the out value.
            CustomEvent.Register(gameObject, EventTrigger.TriggerType.OnStart, (evt) => Backyard.PlayerStateSystem.Instance.PlayerInventory.GetItem(ItemID.Spray, out _));
            CustomEvent.Register(gameObject, EventTrigger.TriggerType.OnCleanComplete, (evt) => 
            {
                // Cleaning completion makes the first treasure interactable. Removing it again on
                // a later trigger is harmless, because List.Remove returns false when the item is
                // absent.
                _treasureObjects[0].Interactable = true;
                TimelyRefreshes.Remove(_treasureObjects[0]);
                return true;
            });
            
            TimelyRefreshes.Add(this);
            TimelyRefreshes.Add(_treasureObjects[1]);
            TimelyRefreshes.Add(_treasureObjects[3]);
            TimelyRefreshes.Add(_treasureObjects[4]);
            
            // All fade renderers start gray; the pulses below change only the alpha of renderers 0
            // and 1.
            _fadeRenderers.ForEach(renderer => renderer.color = Color.gray);
            
            // Kills any previous sequence, so a second Init does not leave two copies of the
            // animation running.
            _sequence.KillAndClear();
            
            // These locals are captured by the tween lambdas and refilled by the callback at the
            // start of each loop.
            var originalPosition = Vector3.zero;
            var moveDirection = Vector2.zero;
            _sequence = DOTween.Sequence(transform);
            // The bob moves the sector 0.25 units along the camera angle (via To3DXZ) over 0.5s
            // and back over 1s, repeating forever. Two pulses run alongside it: each fades alpha
            // to 1 over 1s, then to 0.5 over 1s. Renderer 0 waits 1.5s if treasure 3 is closed,
            // and renderer 1 waits 1s unless treasure 4 is closed. These delays are read once
            // here, so later treasure state changes only matter after another Init.
            _sequence._Append(DOTween.Sequence(transform)
                                   .AppendCallback(() =>
                                    {
                                        // Resampling each loop keeps the bob centered on the
                                        // current position and camera direction.
                                        originalPosition = transform.position;
                                        moveDirection = CameraController.Angle.normalized;
                                    })
                                   .Append(DOVirtual.Float(0f, 1f, 0.5f, t => transform.position = originalPosition + moveDirection.To3DXZ() * 0.25f * t)
                                                    .SetEase(Ease.InOutQuad))
                                   .Append(DOVirtual.Float(1f, 0f, 1f, t => transform.position = originalPosition + moveDirection.To3DXZ() * 0.25f * t)
                                                    .SetEase(Ease.InOutQuad))
                                   .SetLoops(-1)
                                   .SetLink(gameObject))
              .Join(DOTween.Sequence(transform)
                           .SetDelay(_treasureObjects[3].CurrentState == TreasureBoxDTO.State.Closed ? 1.5f : 0f)
                           .Append(_fadeRenderers[0].DOFade(1f, 1f).SetEase(Ease.OutSine))
                           .Append(_fadeRenderers[0].DOFade(0.5f, 1f).SetEase(Ease.OutSine))
                           .SetLoops(-1)
                           .SetLink(gameObject))
              .Insert(0f, DOTween.Sequence(transform)
                                 .SetDelay(_treasureObjects[4].CurrentState == TreasureBoxDTO.State.Closed ? 0f : 1f)
                                 .Append(_fadeRenderers[1].DOFade(1f, 1f).SetEase(Ease.OutSine))
                                 .Append(_fadeRenderers[1].DOFade(0.5f, 1f).SetEase(Ease.OutSine))
                                 .SetLoops(-1)
                                 .SetLink(gameObject))
              .SetTarget(transform);
            
            // Renderers 2 and 3 are overridden from gray to opaque white.
            _fadeRenderers[2].color = Color.white;
            _fadeRenderers[3].color = Color.white;
        }

        public void ApplyPlayData()
        {
            _cleaning.ApplyPlayData();
        }

        public override Transform GetCharacterSetPoint(int setPointID)
        {
            return SetPoints.GetValueOrDefault(setPointID);
        }

        public override async UniTask<bool> Enter()
        {
            // The backyard entry point is active only when the previous scene was the backyard
            // sector.
            if (PreviousSceneID == (int)SectorID.Backyard) _setPoints[SetPointID.BackyardEntry].gameObject.SetActive(true);
            else _setPoints[SetPointID.BackyardEntry].gameObject.SetActive(false);
            
            // Show animates only enabled sorting groups, so a Show after Enter and before Exit
            // skips them.
            _sortableObjects.ForEach(sorting => sorting.enabled = false);
            
            // Restart replays from time zero, so the bob callback samples a fresh position.
            _sequence.Restart();
            
            return await base.Enter();
        }
        public override async UniTask<bool> Exit()
        {
            // Exit always reactivates the entry point, whatever the previous scene was.
            _setPoints[SetPointID.BackyardEntry].gameObject.SetActive(true);
            
            _sortableObjects.ForEach(sorting => sorting.enabled = true);
            
            var originalPosition = Vector3.zero;
            // The bob is paused so it does not write transform.position while DOMove runs.
            _sequence.Pause();
            // Slides to the sector center over 1s, then restores the stored position on completion
            // or kill. The move is therefore only a visual transition, and the sector ends where
            // it started.
            await DOTween.Sequence(transform)
                         .AppendCallback(() => originalPosition = transform.position)
                         .Append(transform.DOMove(_SectorCenterPoint.transform.position, 1f)
                                          .SetEase(Ease.InOutQuad))
                         .OnComplete(() => transform.position = originalPosition)
                         .SetHookOnKill(() => transform.position = originalPosition)
                         .PlayAndBindReturnValueCommand(all => all.Where(tween => tween.NotKilled() && tween.NotNull())
                                                                  .Select(tween => tween.ToUniTask(TweenCancelBehaviour.KillAndCancelAwait))
                                                                  .ToUniTask())
                         .ToUniTask();
            
            // The base exit runs only after the slide finishes.
            return await base.Exit();
        }
        public override void Show()
        {
            base.Show();
            // Spot objects are switched on every time the sector is shown.
            _spotObjects.ForEach(spotObject => spotObject.gameObject.SetActive(true));
            // Each group is drawn on top (order 999999) and moves to local (-1.7, 6) over 3s.
            // SetLoops(1, Yoyo) plays once, so the object does not return. It also swings through
            // eight Z rotations totalling 11.7s (1+2+1.5+1+1+1+3.2+1) and ends at 0°. Afterwards
            // its sorting order is set to 0, not to its earlier value.
            _sortableObjects.Where(sorting => sorting.isActiveAndEnabled)
                            .ForEach(sorting => DOTween.Sequence(transform)
                                                       .AppendCallback(() => sorting.sortingOrder = 999999)
                                                       .Append(DOTween.Sequence(transform)
                                                                      .Append(sorting.gameObject.transform.DOLocalMove(new Vector2(-1.7f, 6f), 3f).SetEase(Ease.InOutQuad)
                                                                       .ChangeStartValue(sorting.gameObject.transform.localPosition))
                                                                      .SetLoops(1, LoopType.Yoyo)
                                                                      .Join(DOTween.Sequence(transform)
                                                                                   .Append(sorting.gameObject.transform.DORotate(new Vector3(0,0, -6), 1F).SetEase(Ease.InSine))
                                                                                   .Append(sorting.gameObject.transform.DORotate(new Vector3(0,0, 4F), 2F).SetEase(Ease.InOutSine))
                                                                                   .Append(sorting.gameObject.transform.DORotate(new Vector3(0,0, -4), 1.5F).SetEase(Ease.OutSine))
                                                                                   .Append(sorting.gameObject.transform.DORotate(new Vector3(0,0, 7), 1F).SetEase(Ease.OutSine))
                                                                                   .Append(sorting.gameObject.transform.DORotate(new Vector3(0,0, -9), 1F).SetEase(Ease.OutSine))
                                                                                   .Append(sorting.gameObject.transform.DORotate(new Vector3(0,0, 5), 1F).SetEase(Ease.OutSine))
                                                                                   .Append(sorting.gameObject.transform.DORotate(new Vector3(0,0, -2), 3.2F).SetEase(Ease.OutSine))
                                                                                   .Append(sorting.gameObject.transform.DORotate(new Vector3(0,0, 0), 1F).SetEase(Ease.OutSine))
                                                                                   .SetLoops(1, LoopType.Restart))
                                                                      .SetLoops(1)
                                                                      .SetLink(gameObject)
                                                            .AppendCallback(() => sorting.sortingOrder = 0))
                                                       .SetTarget(transform));
            
            // Renderer 5 becomes opaque white on every Show.
            _fadeRenderers[5].color = Color.white;
        }

        /// <summary>
        /// Called through the ITimelyRefresh interface; this sector is itself in TimelyRefreshes.
        /// </summary>
        public void RefreshTimely()
        {
            // Triggers the start event with a factory: given a point, it returns a setter that
            // casts the object to MSceneSetPoint and assigns SetPoint. The point passed is the
            // ToTownEntry transform, or null if that key is absent.
            CustomEvent.Trigger(gameObject, EventTrigger.TriggerType.OnStart,
                                    (point) => (obj) =>
                                               {
                                                   MSceneSetPoint spt = (MSceneSetPoint)obj;
                                                   // Null objects are skipped; a non-null object of
                                                   // another type would fail the cast before this
                                                   // check.
                                                   if (spt != null)
                                                       spt.SetPoint = point;
                                               },
                                    GetCharacterSetPoint((int)SetPointID.ToTownEntry));
            // Re-fires on every refresh while cleaning reports complete; the handler is
            // idempotent, so repeats change nothing.
            if (_cleaning.CleanCompleted()) CustomEvent.Trigger(gameObject, EventTrigger.TriggerType.OnCleanComplete);
        }

        #endregion
    }
}
