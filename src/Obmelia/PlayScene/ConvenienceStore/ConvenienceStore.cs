/*
 * Runs a store spot made of several sectors keyed by SectorID, each with its own character set
 * points. Init starts the store in the Main sector, initializes and hides every sector and
 * registers each with SetPointFactory. After that, Show, Hide and the sector lookups all act on
 * whichever sector CurrentSector names. MoveSector is the path between sectors: it exits the
 * current one, advances or clears the factory's queue, updates CurrentSector and enters the
 * result. Entering the store fades its decorative sprites in with short DOTween sequences.
 */
using Cysharp.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using DG.Tweening;
using Cysharp.Threading.Tasks.Linq;

namespace Obmelia.PlayScene.ConvenienceStore
{
    public partial class ConvenienceStore : Spot, ILocalizable, ITimelyRefresh
    {
        [SerializeField]
        public SerializedDictionary<SectorID, ConvenienceStoreSector> _sectors;

        [Space]
        [SerializeField]
        public List<SpriteRenderer> _fadeRenderers;

        public Sequence _sequence;

        public readonly List<ITimelyRefresh> TimelyRefreshes = new();
        public SectorID _currentSector;
        public SectorID _prevSector;

        public SectorID PrevSector
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _prevSector;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _prevSector = value;
        }

        public SectorID CurrentSector
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _currentSector;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _currentSector = value;
        }


        /// <summary>
        /// Builds a fresh dictionary on every access, keying each sector's set points by the
        /// integer value of its SectorID so int-based callers can index it.
        /// </summary>
        public override IReadOnlyDictionary<int, IReadOnlyDictionary<int, Transform>> SetPoints => _sectors.ToDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value.SetPoints);

        public override bool IsCanExitToMapSpot => false;

        public override string Name => "";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(SpotID spotID)
        {
            SpotID = spotID;
            CurrentSector = SectorID.Main;

            _sectors.Do(keyValuePair =>
            {
                var setPointSectorID = keyValuePair.Key;
                var sector = keyValuePair.Value;

                sector.Init(this);
                // Every sector is hidden right after its Init; Show later reveals only the current
                // one.
                sector.Hide();

                // Registers the sector under its own ID with the OnPlayerMoveSector timing, the
                // same ID MoveSector later advances or unsubscribes.
                SetPointFactory.SubscribeObject(setPointSectorID, new(this, sector, SpotSubscribeTime.OnPlayerMoveSector));
            });

            UnityEngineLifecycleAgent.SubscribeOnApplicationQuit(HandleApplicationQuit);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async UniTask ApplyLocalizeData()
        {
            _sectors.Values.Do(sector => sector.ApplyLocalizeData());

            await UniTask.CompletedTask;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ApplyPlayData()
        {
            var mainSector = _sectors[SectorID.Main];

            mainSector.ApplyPlayData();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Distance(int from, int to)
        {
            // Pairs of neighbouring sectors; from and to are passed straight through as ints and
            // measured against this table by GetDepth.
            var table = new SectorID[,]
            {
                {SectorID.Main, SectorID.BreadCounter},
                { SectorID.ReceiptCounter, SectorID.Main },
            };

            var distance = table.GetDepth(from, to);

            return distance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetSectorName(int sectorID) => _sectors[(SectorID)sectorID].Name;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Transform GetCharacterSetPoint(int sectorID, int setPointID)
        {
            return _sectors[(SectorID)sectorID].GetCharacterSetPoint(setPointID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector2 GetMoveDirection(SectorID from, SectorID to)
        {
            // Walking direction between two sectors, rebuilt on each call. Main to BreadCounter
            // gives Vector2.left and the return trip gives Vector2.right; any pair not listed,
            // such as a sector to itself or BreadCounter to ReceiptCounter, falls through to
            // Vector2.zero.
            var moveDirections = new Dictionary<(SectorID, SectorID), Vector2>
            {
                { (SectorID.Main, SectorID.BreadCounter), Vector2.left },
                { (SectorID.Main, SectorID.ReceiptCounter), Vector2.right },
                { (SectorID.BreadCounter, SectorID.Main), Vector2.right },
                { (SectorID.ReceiptCounter, SectorID.Main), Vector2.left },
            };

            var success = moveDirections.TryGetValue((from, to), out var moveDirection);

            if (success == false)
            {
                return Vector2.zero;
            }

            return moveDirection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async UniTask<bool> Enter()
        {
            var success = await base.Enter();

            if (success == false)
            {
                return false;
            }

            // Each renderer is made transparent and dropped 0.1, then fades to full alpha over
            // 0.25 s while rising the same 0.1, followed by a 0.05 s pause. A renderer at y 0.5
            // therefore starts at 0.4 and ends back at 0.5.
            foreach (var spriteRenderer in _fadeRenderers)
            {
                spriteRenderer.color = new(1f, 1f, 1f, 0f);
                spriteRenderer.transform.localPosition -= new Vector3(0f, 0.1f, 0f);

                var sequence = DOTween.Sequence();

                sequence.Append(spriteRenderer.DOFade(1f, 0.25f));
                sequence.Join(spriteRenderer.transform.DOLocalMoveY(0.1f, 0.25f).SetRelative());
                sequence.AppendInterval(0.05f);

                // Linking to this GameObject lets DOTween kill the sequence when the store is
                // destroyed.
                sequence.SetLink(gameObject);
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async UniTask<bool> Exit()
        {
            var success = await base.Exit();

            if (success == false)
            {
                return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Show()
        {
            base.Show();

            // Only the current sector is shown; the others stay hidden since Init or the last
            // move.
            _sectors[CurrentSector].Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Hide()
        {
            base.Hide();

            _sectors[CurrentSector].Hide();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async UniTask MoveSector(int sectorID)
        {
            // The old sector is exited before CurrentSector changes, so Exit runs on the sector
            // being left.
            await _sectors[CurrentSector].Exit();

            // Moving to the sector that is already current does not advance the factory. It only
            // unsubscribes that sector if its queue still has entries, and then re-enters the same
            // sector.
            if (CurrentSector == (SectorID)sectorID)
            {
                if (SetPointFactory.HasNextQueue(sectorID))
                {
                    SetPointFactory.UnSubscribeObject(sectorID);
                }
            }
            else
            {
                // For a real move the factory is advanced and set points are reassigned before
                // CurrentSector is updated and the new sector is entered.
                SetPointFactory.MoveNext(sectorID);
                SetPointFactory.RoundRobinSetPoint(true);

                CurrentSector = (SectorID)sectorID;
            }

            await _sectors[CurrentSector].Enter();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetCurrentSector(int sectorID)
        {
            // Sets the sector directly, without the Exit, Enter or factory steps that MoveSector
            // performs.
            CurrentSector = (SectorID)sectorID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshTimely()
        {
            // Forwards the refresh to every entry in TimelyRefreshes; an empty list does nothing.
            TimelyRefreshes.Do(timelyRefresh => timelyRefresh.RefreshTimely());
        }
    }
}
