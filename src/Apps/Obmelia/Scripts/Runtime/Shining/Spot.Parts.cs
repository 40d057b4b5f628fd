using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public abstract partial class Spot
    {
        public int _currentSector;
        public readonly HashSet<MissionID> _missions = new();
        public readonly HashSet<EventID> _events = new();

        // Where the player is inside the spot; the spot moves its own visuals in SetCurrentSector.
        public int CurrentSector
        {
            get => _currentSector;
            set
            {
                _currentSector = value;
                SetCurrentSector(value);
            }
        }

        // Spots shown as a group on the map load their tooltip when localized.
        public virtual bool IsGrouped => false;

        public virtual UniTask LoadTooltip() => UniTask.CompletedTask;

        // The sectors of the spot by ID: the Sector components under it, in order.
        public virtual IReadOnlyDictionary<int, Sector> Sectors
        {
            get
            {
                var sectors = GetComponentsInChildren<Sector>(true);
                var map = new Dictionary<int, Sector>();
                for (int i = 0; i < sectors.Length; i++) map[i] = sectors[i];
                return map;
            }
        }

        public IReadOnlyDictionary<string, int> SectorNameToRange => Sectors.ToDictionary(pair => pair.Value.Name, pair => pair.Key);

        public Sector GetSector(int sectorID) => Sectors.TryGetValue(sectorID, out var sector) ? sector : null;

        public bool HasAlarm => _missions.Count > 0 || _events.Count > 0;

        public virtual bool CanEnter(int sectorID) => this is not IHaveEnterCondition condition || condition.CanEnter();

        public virtual string CannotEnterReason(int sectorID) => this is IHaveEnterCondition condition ? condition.CannotEnterReason() : string.Empty;

        public bool CanExit() => this is not IHaveExitCondition condition || condition.CanExit();

        public string CannotExitReason() => this is IHaveExitCondition condition ? condition.CannotExitReason() : string.Empty;

        public int GetSpotSectorState(int sectorID, int stateID) => GetSectorState(sectorID, stateID);

        public bool SetSpotSectorState(int sectorID, int stateID, int value) => SetSectorState(sectorID, stateID, value);

        // Spot entered through SpotManager: marked visited, shown alone (the spot left behind is hidden), and the player
        // put in its current sector (the first one when none was chosen yet).
        public void OnSpotEnter()
        {
            var dto = SpotDTO;
            if (dto != null && !dto.Visited)
            {
                dto.Visited = true;
                DataRepositoryManager.Instance.UpdateSpotData(dto);
            }
            var sectors = Sectors;
            if (!sectors.ContainsKey(CurrentSector) && sectors.Count > 0) CurrentSector = sectors.Keys.First();
            SpotManager.Instance.RefreshSpotVisual();
            EnterCurrentSector().Forget();
        }

        public async UniTask EnterCurrentSector()
        {
            if (!await Enter()) return;
            var sector = GetSector(CurrentSector);
            if (sector != null && (EntersSectors || !sector.gameObject.activeSelf))
            {
                await sector.Enter();
                // sectors whose Enter only starts their parts (the beach's) are shown here
                if (!sector.gameObject.activeSelf) sector.Show();
            }
            // the sector left behind is hidden (spots whose Exit keeps their sectors shown)
            foreach (var pair in Sectors)
                if (pair.Key != CurrentSector && pair.Value.gameObject.activeSelf) pair.Value.Hide();
        }

        public void OnSpotExit() => ExitCurrentSector().Forget();

        // Leaving the spot (or its sector: SpotManager.MoveSector leaves and enters the spot) leaves the sector the player stood in:
        // one the spot's Exit kept shown (the shrine's, the beach's) is left and hidden, so coming back enters it again
        public async UniTask ExitCurrentSector()
        {
            var sector = GetSector(CurrentSector);
            if (!await Exit() || sector == null || !sector.gameObject.activeSelf) return;
            await sector.Exit();
            if (sector.gameObject.activeSelf) sector.Hide();
        }

        // A spot whose Enter only shows its current sector and whose Exit keeps it (the shrine's) has its sectors entered
        // and left by the player's walk; the other spots enter their sectors themselves or leave them hidden until entered
        public virtual bool EntersSectors => false;

        public void SetSpotVisualActive(bool isActive)
        {
            if (gameObject.activeSelf != isActive) gameObject.SetActive(isActive);
        }

        // Dispatched to the spot's own refresh (the guard stops a spot whose interface maps back here).
        public bool _isRefreshing;

        public void RefreshTimely()
        {
            if (_isRefreshing || this is not ITimelyRefresh refresh) return;
            _isRefreshing = true;
            try { refresh.RefreshTimely(); }
            finally { _isRefreshing = false; }
        }

        public void RefreshDaily()
        {
            if (_isRefreshing) return;
            if (this is not IDailyRefresh daily)
            {
                RefreshTimely();
                return;
            }
            _isRefreshing = true;
            try { daily.RefreshDaily(); }
            finally { _isRefreshing = false; }
        }

        public void SetMission(MissionID missionID) => SetMark(_missions.Add(missionID));
        public void UnsetMission(MissionID missionID) => SetMark(_missions.Remove(missionID));
        public void SetEvent(EventID eventID) => SetMark(_events.Add(eventID));
        public void UnsetEvent(EventID eventID) => SetMark(_events.Remove(eventID));

        void SetMark(bool changed)
        {
            if (changed && MapUIManager.Instance != null) MapUIManager.Instance.SetAlarm(_spotID, HasAlarm);
        }
    }

    public enum SoundGroupID
    {
        MainBGM, SubBGM,
    }

    // Spot data the spots read through TridentIns: sector states per time of day and the closed passages.
    public class SpotPlayModel
    {
        public static SpotPlayModel Instance { get; } = new();

        public readonly Dictionary<string, SpotPlayData> _spots = new();

        public bool TryGetSpotData(string spotName, out SpotPlayData data)
        {
            if (!_spots.TryGetValue(spotName, out data) && Enum.TryParse<SpotID>(spotName, out _))
                _spots[spotName] = data = new SpotPlayData();
            return data != null;
        }
    }

    public class SpotPlayData
    {
        // time of day -> sector -> state -> value
        public readonly Dictionary<string, Dictionary<int, Dictionary<int, int>>> _sectorStates = new();
        // time of day -> sector -> how its passages are
        public readonly Dictionary<string, Dictionary<int, SectorMoveState>> _moveStates = new();

        public Dictionary<int, Dictionary<int, int>> GetSectorStates(string time) => _sectorStates.GetValueOrDefault(time);

        public SectorMoveState GetSectorMoveStateData(string time, int sectorID) =>
            _moveStates.TryGetValue(time, out var states) && states.TryGetValue(sectorID, out var state) ? state : SectorMoveState.NonConnected;
    }

    public class SectorMoveState
    {
        public static readonly SectorMoveState NonConnected = new() { IsNonConnected = true };

        public bool IsNonConnected;
        public bool IsClosed;
        public string ClosedReason = string.Empty;
        public Func<int, int, bool> CustomState;

        public string GetClosedReason(int from, int to) => ClosedReason;
    }

    // The play scene's core services as the spots call them.
    public static class MCore
    {
        public static class Obmelia
        {
            public static class TableDB
            {
                public static SpotDTO GetSpotDTO(string spotName) =>
                    Enum.TryParse<SpotID>(spotName, out var id) ? DataRepositoryManager.Instance.GetSpotData(id) : null;
            }

            public static class Entrust
            {
                public static Spot CurrentSpot => TridentIns.Instance.EntrustCore.CurrentSpot;
            }
        }

        // Wakes the serialized objects of a spot built inactive (their Awake runs on first activation).
        public static void WarmupUnityObject(Component component)
        {
            foreach (var sector in component.GetComponentsInChildren<Sector>(true)) sector._sectorState ??= new();
            if (component is IWarmup warmup) warmup.Warmup();
        }
    }

    // A spot that links its parts (sectors, mini-map) when it is initialized.
    public interface IWarmup
    {
        void Warmup();
    }

    public static class SpotExtensions
    {
        extension(SpotID spotID)
        {
            public string SpotName => spotID.ToString();

            // The sector the player is in (or was last in) at this spot.
            public int SectorID => SpotManager.Instance != null && SpotManager.Instance._spots.TryGetValue(spotID, out var spot) ? spot.CurrentSector : 0;
        }

        // Spot.CurrentSector is the sector's ID already.
        extension(int sectorID)
        {
            public int SectorID => sectorID;
        }

        extension(Spot spot)
        {
            public Sector SectorFromID(int sectorID) => spot.GetSector(sectorID);
        }

        extension(TridentIns trident)
        {
            public SpotPlayModel WaxingPlayModel => SpotPlayModel.Instance;
        }

        extension(TridentIns.SoundStateMachine sound)
        {
            public SoundGroupID CurrentGroup => BGMManager.Instance.Source.clip != null && BGMManager.Instance.Source.clip.name.StartsWith("Sub") ? SoundGroupID.SubBGM : SoundGroupID.MainBGM;
        }
    }
}
