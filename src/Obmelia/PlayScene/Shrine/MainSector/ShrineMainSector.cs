/*
 * Drives the shrine's main sector. Init sets up spot and treasure objects, hides every time-of-day
 * NPC group and builds two DOTween sequences: a chain of two fading glows and a looping hint on
 * the town-move sprite. Enter restarts both sequences, reveals the town move point once the play
 * canvas is ready, and arms a cancellation source that expires after 5 seconds for NPC animation.
 * Exit pauses the sequences, hides the move point and NPC groups, and disables the pooled
 * fireflies. ApplyPlayData runs every registered refresher, which after Init is this sector's
 * RefreshTimely.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Score;
using Cysharp.Threading.Tasks;
using Cysharp.Threading.Tasks.Triggers;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;

namespace Obmelia.PlayScene.Shrine.MainSector
{
    public class ShrineMainSector : ShrineSector, IPlayDataApply, ITimelyRefresh
    {
        /// <summary>
        /// Keys are cast to int to build SetPoints; RefreshTimely uses that enumeration order to
        /// pair each set point with the spot object at the same index.
        /// </summary>
        [SerializeField]
        public SerializedDictionary<SetPointID, Transform> _setPoints;
        [Space]
        [SerializeField]
        public List<SortingGroup> _sortableObjects;
        [SerializeField]
        public List<SpotObject> _spotObjects;
        [SerializeField]
        public List<TreasureObject> _treasureObjects;
        /// <summary>
        /// Init reads indices 0 and 1, so the list needs at least two renderers.
        /// </summary>
        [SerializeField]
        public List<SpriteRenderer> _fadeRenderers;
        [SerializeField]
        public SerializedDictionary<TimeID, GameObject> _leaves;
        [SerializeField]
        public List<GameObject> _morningShowNpcs;
        [SerializeField]
        public List<GameObject> _afternoonShowNpcs;
        [SerializeField]
        public List<GameObject> _eveningShowNpcs;
        [Space]
        [SerializeField]
        public MovePoint _townMovePoint;
        [SerializeField]
        public MovePoint _backyardMovePoint;
        [Space]
        [SerializeField]
        public SpriteRenderer _townMoveSpriteRenderer;

        public Sequence _sequence;
        public Sequence _townMoveSpriteSequence;
        /// <summary>
        /// Replaced on each Enter; Exit only schedules its cancellation 3 seconds later.
        /// </summary>
        private CancellationTokenSource _animationTaskCancellationTokenSource;

        /// <summary>
        /// ApplyPlayData walks this list; Init clears it and registers this sector.
        /// </summary>
        public readonly List<ITimelyRefresh> TimelyRefreshes = new();
        public readonly List<IAnimationNPC> AnimationNPCs = new();

        public override string Name => "kori_main";
        /// <summary>
        /// Builds a new dictionary on every read, so each access works on its own copy.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(
            keySelector: pair => (int)pair.Key, elementSelector: pair => pair.Value);

        public override void Init(Shrine shrine, SectorID sectorID)
        {
            base.Init(shrine, sectorID);

            foreach (var spotObject in _spotObjects)
                spotObject.Init(shrine);
            foreach (var treasure in _treasureObjects)
                treasure.Init();
            // Every listed sorting group is drawn at order -10, behind anything with a higher
            // order.
            foreach (var sortableObj in _sortableObjects)
                sortableObj.sortingOrder = -10;
            
            {
                _morningShowNpcs.ForEach(npc => npc.SetActive(false));
                _afternoonShowNpcs.ForEach(npc => npc.SetActive(false));
                _eveningShowNpcs.ForEach(npc => npc.SetActive(false));
            }

            _sequence = DOTween.Sequence();
            {
                // Each fade is built as its own 12-second sequence and nested in _sequence. The
                // two glows therefore play one after the other, 24 seconds in all, under the
                // parent's control.
                _sequence.Append(GetYoyoFadeSequence(_fadeRenderers[0]).Pause());
                _sequence.Append(GetYoyoFadeSequence(_fadeRenderers[1]).Pause());

                // The sequence is built paused, and building it activates the sprite object; Enter
                // restarts it.
                _townMoveSpriteSequence = GetTownMoveSpriteSequence();

                _sequence.Restart();
            }

            _animationTaskCancellationTokenSource = new CancellationTokenSource();

            TimelyRefreshes.Clear();
            TimelyRefreshes.Add(this);

            AnimationNPCs.Clear();
        }

        public void ApplyPlayData()
        {
            foreach (var timelyRefresh in TimelyRefreshes)
                timelyRefresh.RefreshTimely();
        }

        /// <summary>
        /// Leaves any active set point first, then looks the id up in a fresh copy of SetPoints; an
        /// unknown id yields null instead of throwing.
        /// </summary>
        public override Transform GetCharacterSetPoint(int setPointID)
        {
            if (SetPointsManager.Instance.CurrentSetPoint)
                SetPointsManager.Instance.Exit(reExit: true);

            var result = SetPoints.TryGetValue(setPointID, out var setPoint);
            return result ? setPoint : null;
        }

        public override async UniTask<bool> Enter()
        {
            await base.Enter();

            var shrineController = (ShrineController as ShrineController);
            shrineController.JumpController.FirstJump(transform.position, false);

            _sequence.Restart();

            // The move point is shown disabled until PlayCanvas reports ready and is enabled only
            // after the wait, so it cannot be used while the canvas is loading.
            if (ShrineManager.Instance.MovePointsVisible)
            {
                _townMovePoint.Disable();
                _townMovePoint.Show();
            }
            await Metadata.Instance.WaitUntil(
                condition: () => PlayCanvas.Instance.IsReady,
                resolveCondition: () => PlayCanvas.Instance.IsReady);
            if (ShrineManager.Instance.MovePointsVisible)
            {
                _townMovePoint.Enable();
                _townMovePoint.Show();
            }

            _townMoveSpriteSequence.Restart();

            // Cancels any earlier NPC animation run, including one that Exit only scheduled to
            // stop. It then creates a fresh source that cancels itself 5 seconds from now.
            _animationTaskCancellationTokenSource
                .Cancel();
            _animationTaskCancellationTokenSource = new CancellationTokenSource();
            _animationTaskCancellationTokenSource
                .CancelAfterSlim(TimeSpan.FromSeconds(5));

            // PlayNpcAnimation is async void, so Enter returns true without waiting for it.
            PlayNpcAnimation(_animationTaskCancellationTokenSource.Token);
            InTheBackground.Instance.FireFlyPooling.Enable();

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async void PlayNpcAnimation(CancellationToken ct)
        {
        }

        public override async UniTask<bool> Exit()
        {
            if (SetPointsManager.Instance.CurrentSetPoint)
                SetPointsManager.Instance.Exit(reExit: true);

            await base.Exit();

            var shrineController = (ShrineController as ShrineController);
            shrineController.JumpController.FirstJump(transform.position, false);

            _sequence.Pause();

            _townMovePoint.Hide();
            _morningShowNpcs.ForEach(npc => npc.SetActive(false));
            _afternoonShowNpcs.ForEach(npc => npc.SetActive(false));
            _eveningShowNpcs.ForEach(npc => npc.SetActive(false));

            _townMoveSpriteSequence.Pause();

            // Cancellation is delayed by 3 seconds rather than immediate; if Enter runs within
            // that window, it cancels and replaces the source at once.
            _animationTaskCancellationTokenSource
                .CancelAfterSlim(TimeSpan.FromSeconds(3));

            InTheBackground.Instance.FireFlyPooling.DisableAll();
            return true;
        }

        public override void Show()
        {
            base.Show();
            _spotObjects.ForEach(spotObject => spotObject.Show());
        }

        public override void Hide()
        {
            base.Hide();
            _spotObjects.ForEach(spotObject => spotObject.Hide());
        }

        public void RefreshTimely()
        {
            var time = Metadata.GameData.CurrentTime;
            // Copies the set point transforms into an array, in dictionary enumeration order, so
            // they can be paired with spot objects by index.
            var timelyFirstType = new Transform[SetPoints.Count];

            {
                int i = 0;
                var result = SetPoints;
                foreach (var pair in result)
                    timelyFirstType[i++] = pair.Value;
            }

            for (int i = 0; i < timelyFirstType.Length; i++)
            {
                // Set points without a matching spot object are skipped; with 5 set points and 3
                // spot objects, only indices 0 to 2 are updated.
                if (_spotObjects.Count <= i) continue;

                // A spot object is shown, with its Collider2D enabled, only while its paired set
                // point is active in the hierarchy; otherwise it is hidden and its collider is
                // turned off.
                if (timelyFirstType[i].gameObject.activeInHierarchy)
                {
                    _spotObjects[i].GetComponent<Collider2D>().enabled = true;
                    _spotObjects[i].Show();
                }
                else
                {
                    _spotObjects[i].GetComponent<Collider2D>().enabled = false;
                    _spotObjects[i].Hide();
                }
            }

            foreach (var treasureObject in _treasureObjects)
                treasureObject.RefreshTimely();

            // All leaves are switched off first, so only the current time's set stays active.
            _leaves.Values.ToList().ForEach(leaves => leaves.SetActive(false));
            _leaves[time].SetActive(true);

            foreach (var sprite in _fadeRenderers)
            {
                if (!sprite.gameObject.activeInHierarchy)
                    continue;

                // Alpha is zeroed, then a new yoyo sequence is completed at once. This jumps it to
                // its end, where alpha is 0 and the punches have settled, so the glow resets
                // without animating.
                sprite.color = new Color(1f, 1f, 1f, 0);
                GetYoyoFadeSequence(sprite).Complete();
            }

            // At night the town move sprite draws one order lower, -2 instead of -1.
            _townMoveSpriteRenderer.sortingOrder = -1;
            if (time == TimeID.Night)
                _townMoveSpriteRenderer.sortingOrder = -2;
        }
        
        /// <summary>
        /// Builds a 12-second glow: a 2 s fade-in with a punch, an 8 s gentler punch, then a 2 s
        /// fade-out with a punch. Punch strength scales with the renderer's local position, so a
        /// renderer at local (1, 2) punches by (0.2, 0.4), then (0.1, 0.2), while one at its
        /// parent's origin does not move. SetLink ties the sequence's lifetime to the renderer's
        /// GameObject.
        /// </summary>
        private static Sequence GetYoyoFadeSequence(
            SpriteRenderer spriteRenderer)
        {
            var initialPosition = spriteRenderer.transform.localPosition;
            var sequence = DOTween.Sequence();

            sequence.Append(
                spriteRenderer.DOFade(endValue: 1f, duration: 2f));
            sequence.Join(spriteRenderer.transform.DOPunchPosition(
                punch: initialPosition * 0.2f, duration: 2f));

            sequence.Append(spriteRenderer.transform.DOPunchPosition(
                punch: initialPosition * 0.1f, duration: 8f));

            sequence.Append(
                spriteRenderer.DOFade(endValue: 0f, duration: 2f));
            sequence.Join(spriteRenderer.transform.DOPunchPosition(
                punch: initialPosition * 0.2f, duration: 2f));

            sequence.SetLink(spriteRenderer.gameObject);

            return sequence;
        }

        /// <summary>
        /// Resets the sprite to local (0, 0.5) and full transparency, then builds an endless,
        /// paused loop. Each pass fades in during a small upward punch, gives a short sideways
        /// punch, and then swings.
        /// </summary>
        private Sequence GetTownMoveSpriteSequence()
        {
            var sequence = DOTween.Sequence();

            _townMoveSpriteRenderer.gameObject.SetActive(true);
            _townMoveSpriteRenderer.transform
                .localPosition = new Vector2(0f, 0.5f);
            _townMoveSpriteRenderer.color = new Color(
                r: 1f, g: 1f, b: 1f, a: 0f);
            sequence.Append(_townMoveSpriteRenderer.transform.DOPunchPosition(
                punch: new Vector2(0f, 0.3f), duration: 0.2f));
            sequence.Join(_townMoveSpriteRenderer
                .DOFade(endValue: 1f, duration: 0.5f));
            sequence.Append(_townMoveSpriteRenderer.transform.DOPunchPosition(
                punch: new Vector2(-0.1f, 0f), duration: 0.1f));

            var originalPosition = _townMoveSpriteRenderer.transform.localPosition;
            var punch = new Vector2(0.3f, 0f);

            var punchDuration = 0.2f;
            var punchTargetMoveDuration = 0.6f;
            var punchedMoveDuration = 0.6f;
            var resetMoveDuration = 0.8f;

            sequence.Append(_townMoveSpriteRenderer.transform
                .DOPunchPosition(punch, punchDuration));
            // With the start at (0, 0.5), the sprite swings to (-0.3, 0.5), then to (0.3, 0.5),
            // then back to (0, 0.5), each leg eased with InOutSine.
            sequence.Append(_townMoveSpriteRenderer.transform
                .DOLocalMove(originalPosition - (Vector3)punch, punchTargetMoveDuration)
                    .SetAs(DOTween.Sequence()
                        .SetEase(Ease.InOutSine)));
            sequence.Append(_townMoveSpriteRenderer.transform
                .DOLocalMove(originalPosition + (Vector3)punch, punchedMoveDuration)
                    .SetAs(DOTween.Sequence()
                        .SetEase(Ease.InOutSine)));
            sequence.Append(_townMoveSpriteRenderer.transform
                .DOLocalMove(originalPosition, resetMoveDuration)
                    .SetAs(DOTween.Sequence()
                        .SetEase(Ease.InOutSine)));
            // One pass lasts 2.8 s (0.5 + 0.1 + 0.2 + 0.6 + 0.6 + 0.8), and every loop replays the
            // whole chain, including the fade-in.
            sequence.SetLoops(-1);

            sequence.SetLink(_townMoveSpriteRenderer.gameObject);
            sequence.Pause();

            return sequence;
        }

        /// <summary>
        /// Alternative loop: fades in over 1 s, punches by (0.4, 0) over 1.5 s, then moves to local
        /// (0.8, 0) over 2 s while fading out during that move's first second. It then returns to
        /// the captured start over 1 s, giving 5.5 s per pass; the loop is paused and linked to the
        /// sprite's GameObject.
        /// </summary>
        private Sequence GetTownMoveSpriteSequence2()
        {
            var sequence = DOTween.Sequence();
            var punchedDuration = 1.5f;
            var punched = new Vector2(0.4f, 0f);
            var punchTargetMoveDuration = 2f;

            var originalPosition = _townMoveSpriteRenderer.transform.localPosition;
            _townMoveSpriteRenderer.color = new Color(
                r: 1f, g: 1f, b: 1f, a: 0f);

            sequence.Append(_townMoveSpriteRenderer.DOFade(
                endValue: 1f, duration: 1f));
            sequence.Append(_townMoveSpriteRenderer.transform
                .DOPunchPosition(punched, punchedDuration));
            sequence.Append(
                _townMoveSpriteRenderer.transform.DOLocalMove(
                    punched * 2, punchTargetMoveDuration)
                .SetAs(DOTween.Sequence().SetEase(Ease.InOutSine)));
            sequence.Join(_townMoveSpriteRenderer.DOFade(
                endValue: 0f, duration: 1f));
            sequence.Append(_townMoveSpriteRenderer.transform
                .DOLocalMove(originalPosition, duration: 1f));
            sequence.SetLoops(-1);

            sequence.SetLink(_townMoveSpriteRenderer.gameObject);
            sequence.Pause();

            return sequence;
        }
    }
}
