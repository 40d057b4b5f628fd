/*
 * Runs a lighthouse spot made of sectors. SubscribeObserver collects every LightHouseSector child,
 * including inactive ones, into _sectors keyed by each sector's _sectorID, and most later calls
 * read that dictionary, so it must run first. CurrentSector decides which sector supplies BGM,
 * ambience, set points and the enter check. MoveSector switches sectors with fades, while
 * SetCurrentSector switches at once at full alpha. Show, Enter and Exit go to the base spot first
 * and then to the sectors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using R3;
using UnityEngine;

namespace Obmelia.PlayScene.LightHouse
{
    public partial class LightHouse : Spot, ISubscriber, ILocalizable, IHaveEnterCondition, ITimelyRefresh, IDailyRefresh
    {
        [SerializeField] public SerializedDictionary<SectorID, LightHouseSector> _sectors;
        [Space]
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;

        public Sequence _sequence;

        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        public SectorID PrevSector { get; set; } = SectorID.BusStopSector;
        public SectorID CurrentSector { get; set; } = SectorID.BusStopSector;

        public override IReadOnlyDictionary<int, IReadOnlyDictionary<int, Transform>> SetPoints
        {
            // Builds a new dictionary on every read, casting each SectorID key to int and exposing
            // each sector's own set-point map.
            get => _sectors.ToDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value.SetPoints);
        }

        public override bool IsCanExitToMapSpot
        {
            get => true;
        }
        public override string Name
        {
            get => LocalizeManager.LocalizeText("SPOT_LIGHTHOUSE");
        }
        
        public override AudioClip BGM
        {
            // Follows CurrentSector, so BGM and ambience change as soon as a sector move sets it;
            // the sector then picks the clip by time of day.
            get => _sectors[CurrentSector].BGM;
        }
        public override AudioClip Ambience
        {
            get => _sectors[CurrentSector].Ambience;
        }

        public override void Init(SpotID spotID)
        {
            base.Init(spotID);

            ApplyPlayData();
        }

        public void SubscribeObserver()
        {
            // Rebuilt from the hierarchy on each call, replacing serialized content; the true
            // argument matters because non-current sectors are deactivated.
            _sectors = GetComponentsInChildren<LightHouseSector>(true).ToSerializedDictionary(sector => sector._sectorID, sector => sector);
            foreach (SectorID sectorID in _sectors.Keys)
            {
                _sectors[sectorID].SubscribeObserver();
            }
        }

        public async UniTask ApplyLocalizeData()
        {
            foreach (SectorID sectorID in _sectors.Keys)
            {
                await _sectors[sectorID].ApplyLocalizeData();
            }
        }

        public override void ApplyPlayData()
        {
        }

        public override int Distance(int from, int to)
        {
            // Reads the origin sector's MoveTable at the destination index, so Distance(a, b) is
            // _sectors[a].MoveTable[b] and Distance(b, a) comes from a different table.
            return _sectors[(SectorID)from].MoveTable[to];
        }

        public override string GetSectorName(int sectorID)
        {
            string sectorName = LocalizeManager.LocalizeText($"SECTOR_LIGHTHOUSE_{(SectorID)sectorID}");

            // Falls back to the sector GameObject's name when the localized text is empty or
            // blank.
            if (string.IsNullOrWhiteSpace(sectorName))
                sectorName = _sectors[(SectorID)sectorID].name;

            return sectorName;
        }

        public override Transform GetCharacterSetPoint(int sectorID, int setPointID)
        {
            // Only CurrentSector's set points are consulted; the sectorID argument is not used.
            return _sectors[CurrentSector].SetPoints[setPointID];
        }

        public Vector2 GetMoveDirection(SectorID from, SectorID to)
        {
            // Points from the destination toward the origin: a sector at (2, 0) moving to one at
            // (5, 0) gives (-3, 0).
            return _sectors[from].PositionVector2 - _sectors[to].PositionVector2;
        }

        public override bool CanMoveSector(int sectorID)
        {
            return _sectors.KeyExists((SectorID)sectorID);
        }
        public override string CannotMoveSectorReason(int sectorID)
        {
            return $"null";
        }

        public bool CanEnter()
        {
            return _sectors[CurrentSector].CanEnter();
        }
        public string CannotEnterReason()
        {
            return $"null";
        }

        public override async UniTask<bool> Enter()
        {
            // If the base spot refuses entry, the current sector is never entered.
            if (await base.Enter() == false)
                return false;

            await _sectors[CurrentSector].Enter();

            return true;
        }
        public override async UniTask<bool> Exit()
        {
            var sector = _sectors[CurrentSector]; // a sector move changes CurrentSector meanwhile
            if (await base.Exit() == false)
                return false;

            await sector.Exit();

            return true;
        }

        public override void Show()
        {
            base.Show();

            ApplyPlayData();

            // Timely refresh reaches only objects in TimelyRefreshes, while the daily refresh
            // below reaches every sector.
            RefreshTimely();
            RefreshDaily();
        }
        public override void Hide()
        {
            GetSpotObject<InfinimapButton>()._vfx.transform.localScale = Vector3.zero;
            base.Hide();
        }

        public override async UniTask MoveSector(int sectorID)
        {
            SectorID sectorIDEnum = (SectorID)sectorID;
            if (CanMoveSector(sectorID))
            {
                SectorID prevSectorID = CurrentSector;
                PrevSector = prevSectorID;

                // The old sector is deactivated and hidden first; its fade-out is then started
                // without being awaited.
                _sectors[prevSectorID].gameObject.SetActive(false);
                _sectors[prevSectorID].Hide();

                _ = _sectors[prevSectorID].FadeAsync(Fade.Out);
                
                // CurrentSector changes before the fade-in, so BGM, ambience and set points
                // already follow the new sector while it fades in.
                CurrentSector = sectorIDEnum;

                PlayManager.Instance.IsBlockClick = BlockClickType.Blocked;
            }

            // The caller's await lasts until the new sector has faded in.
            await _sectors[sectorIDEnum].FadeAsync(Fade.In);
        }

        public override void SetCurrentSector(int sectorID)
        {
            SectorID currentSector = CurrentSector;
            SectorID sectorIDEnum = (SectorID)sectorID;

            // Unlike MoveSector, this swap has no fade and leaves PrevSector alone; if sectorID
            // equals the current sector, that sector is hidden and then shown again at alpha 1.
            _sectors[currentSector].gameObject.SetActive(false);
            _sectors[currentSector].Hide();

            CurrentSector = sectorIDEnum;

            _sectors[CurrentSector].gameObject.SetActive(true);
            _sectors[CurrentSector].Show();
            _sectors[CurrentSector].FadeAlpha(1);
        }

        public void RefreshTimely()
        {
            foreach (ITimelyRefresh timelyRefresh in TimelyRefreshes)
            {
                timelyRefresh.RefreshTimely();
            }
        }
        public void RefreshDaily()
        {
            foreach (SectorID sectorID in _sectors.Keys)
            {
                _sectors[sectorID].RefreshDaily();
            }
        }
    }

    public abstract partial class LightHouseSector : Sector, IInitializable<LightHouse, SectorID>
    {
        [Space]
        [SerializeField] public SerializedDictionary<TimeID, AudioClip> _bgms;
        [SerializeField] public SerializedDictionary<TimeID, AudioClip> _ambiences;

        public LightHouse _lightHouse;
        public SectorID _sectorID;

        public virtual AudioClip BGM
        {
            get => _bgms[TimeManager.Instance.CurrentTime];
        }
        public virtual AudioClip Ambience
        {
            get => _ambiences[TimeManager.Instance.CurrentTime];
        }

        public virtual void Init(LightHouse lightHouse, SectorID sectorID)
        {
            _lightHouse = lightHouse;
            _sectorID = sectorID;
        }
    }
}
