using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Home
{
    public partial class Home : ISectorUIProvider, IWarmup
    {
        // Links the rooms and the mini-map to the home before its play data is applied.
        public void Warmup()
        {
            foreach (var pair in _rooms) { pair.Value.Init(this, pair.Key); pair.Value.InitObjects(); }
            _miniMap.Init(this);
            // the rooms and the time-of-day parts under the home follow the time with it
            foreach (var refresh in GetComponentsInChildren<ITimelyRefresh>(true))
                if (!ReferenceEquals(refresh, this) && !TimelyRefreshes.Contains(refresh)) TimelyRefreshes.Add(refresh);
        }

        // Home's sectors are its rooms, by RoomID.
        public override IReadOnlyDictionary<int, Sector> Sectors => _rooms.ToDictionary(pair => (int)pair.Key, pair => (Sector)pair.Value);

        public async UniTask<bool> HideCurrentSector()
        {
            if (_currentRoom == RoomID.None || !_rooms.TryGetValue(_currentRoom, out var room) || !room.gameObject.activeSelf) return true;
            return await room.Exit();
        }

        public UniTask<bool> HidePrevSector() => HideCurrentSector();
    }

    public abstract partial class HomeRoom
    {
        [SerializeField] public string _arrowUIText;
        [SerializeField] public Transform _cameraPoint;
        [SerializeField] public List<MovePoint> _movePoints = new();

        public bool CanMove() => this is not IHaveEnterCondition condition || condition.CanEnter();

        public string CannotMoveReason() => this is IHaveEnterCondition condition ? condition.CannotEnterReason() : string.Empty;

        public int GetState(SectorStateID stateID) => GetSectorState((int)stateID);

        public bool SetState(SectorStateID stateID, int value) => SetSectorState((int)stateID, value);

        public Transform GetCharacterSetPoint(SetPointID setPointID) => GetCharacterSetPoint((int)setPointID);

        public int _onceCount;

        // Runs the action at the first time change after which the condition holds, then forgets it.
        public void SubscribeObserverOnce(System.Func<bool> condition, System.Action<TimeID> action)
        {
            var timeChanged = TimeManager.Instance != null ? TimeManager.Instance._onTimeChanged : null;
            if (timeChanged == null) return;
            Observer<TimeID> observer = null;
            observer = new Observer<TimeID>
            {
                _name = $"{name}.Once{++_onceCount}",
                _action = time =>
                {
                    if (!condition()) return;
                    timeChanged.Unsubscribe(observer);
                    action(time);
                },
            };
            timeChanged.Subscribe(observer);
        }

        // Enters this room coming from another one: the home's current room becomes this one.
        public async UniTask<bool> Enter(RoomID from)
        {
            _home.PrevRoom = from;
            _home.CurrentRoom = _roomID;
            _home._currentSector = (int)_roomID;
            if (!await Enter()) return false;
            _home._miniMap.UpdateMiniMap();
            // keep the play scene's sector in step when the home is the current spot
            var spots = SpotManager.Instance;
            if (spots != null && spots._spots.TryGetValue(spots.CurrentSpot, out var spot) && spot == _home)
            {
                spots.CurrentSector = (int)_roomID;
                spots._onSectorChangeEnd.OnNext((int)_roomID);
            }
            return true;
        }
    }

    // States kept per room (Sector._sectorState keys).
    public enum SectorStateID
    {
        None, Clean, Dirty, Unlocked, MiniGameCleared,
    }

    // The player's walker in the home: the points it was sent to, last one = where it stands.
    public class HomePlayerController
    {
        public readonly List<(Vector3 Position, Vector2 Direction)> _movePresets = new();

        public Vector3 Position { get; set; }

        public void SetMovePreset(Vector3 position, Vector2 direction)
        {
            _movePresets.Add((position, direction));
            Position = position;
        }
    }

    public static class EntityManager
    {
        public static HomePlayerController PlayerController { get; } = new();
    }

    public static class SceneCameraManager
    {
        // Pans the main camera to the point and sets its zoom.
        public static async UniTask MoveFocusPoint(Transform point, float duration = 0.5f, float cameraSize = 5f)
        {
            var camera = Camera.main;
            if (camera == null || point == null) return;
            var target = new Vector3(point.position.x, point.position.y, camera.transform.position.z);
            camera.orthographicSize = cameraSize;
            await camera.transform.DOMove(target, duration).AsyncWaitForCompletion();
        }
    }

    // Input blockers shown while a home sequence plays.
    public static class HotelUI
    {
        public static readonly RaycastLock TimeBlockRaycaster = new();
        public static readonly RaycastLock NarrationRaycaster = new();
    }

    public class RaycastLock
    {
        public int _lockCount;
        public bool IsLocked => _lockCount > 0;
        public void Lock(bool isLock) => _lockCount = Mathf.Max(0, _lockCount + (isLock ? 1 : -1));
    }

    public static class HomeSequenceExtensions
    {
        public static Color Reset(this Color color, float? r = null, float? g = null, float? b = null, float? alpha = null) =>
            new(r ?? color.r, g ?? color.g, b ?? color.b, alpha ?? color.a);

        public static IReadOnlyDictionary<TKey, TValue> ToReadOnlyDictionary<TSource, TKey, TValue>(this IEnumerable<TSource> source, System.Func<TSource, TKey> key, System.Func<TSource, TValue> value) =>
            source.ToDictionary(key, value);

        // A sequence step that runs the action when reached.
        public static Sequence Do(this Sequence sequence, System.Action action) => sequence.AppendCallback(() => action());
    }
}
