/*
 * Room controller that enables its sorting groups and shows or hides its spot objects as the
 * player enters or leaves. Entry is allowed only while HomeManager's SimpleDeadloop flag is false.
 * Enter refreshes the spots before the base transition and shows the room only when that
 * transition succeeds. Set points are stored by SetPointID and exposed to the base class keyed by
 * int.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;

namespace Obmelia.PlayScene.Home.AsamiRoom
{
    public class HomeAsamiRoom : HomeRoom, ISubscriber, IHaveEnterCondition, ITimelyRefresh
    {
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints;

        [Space] [SerializeField] public List<SortingGroup> _sortableObjects;
        [SerializeField] public List<SpotObject> _spotObjects;
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;

        [Space]
        [SerializeField] public MovePoint _secondFloorHallwayMovePoint;

        public Sequence _sequence;

        public override string Name => ObmeliaConstants.Room.AsamiRoom;

        /// <summary>
        /// Builds a new dictionary on every access, casting each enum key to int;
        /// GetCharacterSetPoint casts the int back the other way.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(pair => (int)pair.Key, pair => pair.Value);

        public override void Init(Home home, RoomID roomID)
        {
            base.Init(home, roomID);

            SubscribeObserver();
        }

        public void SubscribeObserver()
        {
            // Called from Init, so spot objects get their first refresh when the room is set up.
            RefreshTimely();
        }

        public override Transform GetCharacterSetPoint(int setPointID)
        {
            return _setPoints[(SetPointID)setPointID];
        }

        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        public bool CanEnter()
        {
            return HomeManager.Instance.SimpleDeadloop is false;
        }

        public string CannotEnterReason()
        {
            // Fixed message returned for the case where CanEnter is false.
            return "간토가 지겨워";
        }

        public override async UniTask<bool> Enter()
        {
            RefreshTimely();

            // If the base transition fails, Show is skipped and false goes back to the caller.
            if (!await base.Enter()) return false;
            Show();
            return true;
        }

        public override async UniTask<bool> Exit()
        {
            return await base.Exit();
        }

        public override void Show()
        {
            foreach (var sorting in _sortableObjects)
                sorting.enabled = true;

            foreach (var spot in _spotObjects)
                spot.Show();

            foreach (var time in TimelyRefreshes)
                time.RefreshTimely();
        }

        public override void Hide()
        {
            foreach (var sorting in _sortableObjects)
                sorting.enabled = false;

            foreach (var spot in _spotObjects)
                spot.Hide();
        }

        public void RefreshTimely()
        {
            // Skipped while the room's game object is inactive in the hierarchy, so this refresh
            // does not re-show the spots of an inactive room.
            if (gameObject.activeInHierarchy) _spotObjects.ForEach(spot => spot.Show());
            foreach (var time in TimelyRefreshes)
                time.RefreshTimely();
        }
    }
}
