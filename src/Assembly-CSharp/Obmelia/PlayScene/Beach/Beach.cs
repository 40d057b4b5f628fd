/*
 * Runs the beach spot by holding a serialized map from SectorID to BeachSector and forwarding
 * setup, localization, play data and set-point queries to those sectors. Init and ApplyPlayData
 * loop over every sector, and Enter picks the sector under the camera's first target. A move is
 * checked by CanMoveSector and CannotMoveSectorReason against enter conditions on both the target
 * and the current sector. MoveSector then closes the panel, waits a frame, enters the target and
 * reopens the panel, with CurrentSector and PrevSector as the shared state.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;

using static Obmelia.PlayScene.Beach.FishingSector.BeachFishingSector;

namespace Obmelia.PlayScene.Beach
{
    public partial class Beach : Spot, ISubscriber, ILocalizable, ITimelyRefresh, IDailyRefresh
    {
        [SerializeField]
        public SerializedDictionary<SectorID, BeachSector> _sectors;

        [Space]
        [SerializeField]
        public List<SpriteRenderer> _fadeRenderers;

        public Sequence? _sequence;
        public readonly List<ITimelyRefresh> TimelyRefreshes;

        public SectorID PrevSector { get; set; }
        public SectorID CurrentSector { get; set; }

        /// <summary>
        /// Builds a new dictionary on each read, keyed by the integer value of each SectorID, with
        /// each sector's own set-point map as the value.
        /// </summary>
        public override IReadOnlyDictionary<int, IReadOnlyDictionary<int, Transform>> SetPoints =>
            _sectors.ToDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value.SetPoints);
        public override bool IsCanExitToMapSpot => false;
        public override string Name => EtcLocalizationData.Beach;

        public override void Init(SpotID spotID)
        {
            // Sectors are initialized before base.Init, and the spot then starts inactive until
            // Show.
            foreach (var beachSector in _sectors)
            {
                beachSector.Value.Init(this, beachSector.Key);
            }

            base.Init(spotID);
            gameObject.SetActive(false);
        }

        public async UniTask ApplyLocalizeData()
        {
            foreach (var beachSector in _sectors)
            {
                await beachSector.Value.ApplyLocalizeData();
            }
        }

        public override void ApplyPlayData()
        {
            foreach (var beachSector in _sectors)
            {
                beachSector.Value.ApplyPlayData();
            }
            // Resets to the sector whose enum value is 0, after every sector has applied its data.
            CurrentSector = 0;
        }

        public void SubscribeObserver()
        {
            Observer.Subscribe(EventKey.GlobalShake, () =>
            {
                transform.DOShakePosition(0.75f, 0.1f, 10, 90, false, false);
            });
            Observer.Subscribe(EventKey.CloudSeed, () =>
            {
                VisualManager.I.Cover(withEffect: false);
            });
        }

        public override int Distance(int from, int to)
        {
            // Only the destination decides the distance; from is not used.
            return ((SectorID)to).ToSectorDistance();
        }

        public override string GetSectorName(int sectorID)
        {
            return _sectors[(SectorID)sectorID].Name;
        }

        public override bool CanMoveSector(int sectorID)
        {
            // A sector ID missing from the map yields null, which fails the is-pattern and so
            // counts as having no condition. The move is allowed unless the target (held in
            // currentBeachSector) or the current sector (held in nextBeachSector) implements
            // IHaveEnterCondition and refuses entry.
            _sectors.TryGetValue((SectorID)sectorID, out var currentBeachSector);
            _sectors.TryGetValue(CurrentSector, out var nextBeachSector);
            return ((currentBeachSector is IHaveEnterCondition ConditionalEnterSector &&
                     !ConditionalEnterSector.CanEnter()) ||
                    (nextBeachSector is IHaveEnterCondition ConditionalMoveSector &&
                                    !ConditionalMoveSector.CanEnter())) is false;
        }

        public override string CannotMoveSectorReason(int sectorID)
        {
            _sectors.TryGetValue((SectorID)sectorID, out var currentBeachSector);
            _sectors.TryGetValue(CurrentSector, out var nextBeachSector);
            // Checks the target first, so when both sectors refuse, the target's reason is
            // returned; an empty string means nothing blocks the move.
            if (currentBeachSector is IHaveEnterCondition currentConditionalEnterSector &&
                !currentConditionalEnterSector.CanEnter())
            {
                return currentConditionalEnterSector.CannotEnterReason();
            }
            else if (nextBeachSector is IHaveEnterCondition nextConditionalMoveSector &&
                     !nextConditionalMoveSector.CanEnter())
            {
                return nextConditionalMoveSector.CannotEnterReason();
            }
            else
            {
                return string.Empty;
            }
        }

        public override Transform GetCharacterSetPoint(int sectorID, int setPointID)
        {
            return _sectors[(SectorID)sectorID].GetCharacterSetPoint(setPointID);
        }

        public Vector2 GetMoveDirection(SectorID from, SectorID to)
        {
            // The sign of the enum difference picks the direction: moving from sector 2 to 0 gives
            // -2, so Vector2.left, and equal IDs give zero.
            return (to - from) switch
            {
                > 0 => Vector2.right,
                < 0 => Vector2.left,
                _ => Vector2.zero
            };
        }

        public override async UniTask<bool> Enter()
        {
            _beachPanel.ShowPanel();
            // The rounded x position of the camera's first target is used as the SectorID, so a
            // target at x = 1.4 enters sector 1.
            var sectorID = Mathf.RoundToInt(Util.Vector3ToVector2(ProCamera2D.Instance.CameraTargets[0].TargetTransform.position).x);
            var beachSector = _sectors[(SectorID)sectorID];
            return await beachSector.Enter();
        }

        public override async UniTask<bool> Exit()
        {
            var exit = await _beachPanel.Exit();
            // If the panel refuses to exit, it stays shown and Exit reports false.
            if (!exit) return false;
            _beachPanel.HidePanel();
            return true;
        }

        public override void Show()
        {
            gameObject.SetActive(true);
            transform.localPosition = Vector3.zero;
        }

        public override void Hide()
        {
            _sequence.KillAndClear(true);

            gameObject.SetActive(false);
            VisualManager.I.Setup(false);
        }

        public override async UniTask MoveSector(int sectorID)
        {
            // Both sector fields change before anything is awaited, so code running during the
            // panel exit or the frame wait already sees the new sector.
            PrevSector = CurrentSector;
            CurrentSector = (SectorID)sectorID;

            await _beachPanel.Exit(immediately: true);
            await UniTask.WaitForEndOfFrame();

            await _sectors[(SectorID)sectorID].Enter();
            _beachPanel.ShowPanel();
        }

        public override void SetCurrentSector(int sectorID)
        {
            CurrentSector = (SectorID)sectorID;
        }

        public void RefreshTimely()
        {
            _beachPanel.RefreshTimely();
        }

        public void RefreshDaily()
        {
            // The localization task is started without being awaited, so RefreshDaily returns
            // before the sectors have finished.
            ApplyLocalizeData();
        }
    }
}
