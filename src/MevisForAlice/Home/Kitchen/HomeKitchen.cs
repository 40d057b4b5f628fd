/*
 * Runs the kitchen room. Init gathers the objects that react to time or to the movable-object
 * setting, Show enables and shows them, and a subscription refreshes them again whenever the local
 * time changes. Entry is allowed only after the spaghetti game has started today, and entering
 * plays a sequence that slides the room to the home's position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

namespace Obmelia.PlayScene.Home.Kitchen
{
    public class HomeKitchen : HomeRoom, IPlayDataApply, ISubscriber, IHaveEnterCondition, ITimelyRefresh
    {
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints = new();
        [SerializeField] [Space] public List<SortingGroup> _sortableObjects;
        [SerializeField] public List<SpotObject> _spotObjects;
        [SerializeField] public List<ShiningObjectBase> _shiningObjects;
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;
        [SerializeField] [Space] public MovePoint _livingRoomMovePoint;

        public Sequence _sequence;

        public readonly List<ITimelyRefresh> TimelyRefreshes = new();
        public readonly List<SwitchingFadeTimelyRefresh> SwitchingTimelyRefreshes = new();


        public override string Name => "부엌";
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value);


        public override void Init(Home home, RoomID roomID)
        {
            base.Init(home, roomID);

            _sortableObjects.Shuffle();
            
            // The lists are filled only here and never cleared, so a second Init would add every
            // object again and refresh it twice.
            TimelyRefreshes.AddRange(_sortableObjects.OfType<ITimelyRefresh>());
            TimelyRefreshes.AddRange(_spotObjects.OfType<ITimelyRefresh>());
            TimelyRefreshes.AddRange(_shiningObjects.OfType<ITimelyRefresh>());
            TimelyRefreshes.AddRange(_fadeRenderers.OfType<ITimelyRefresh>());
            
            SwitchingTimelyRefreshes.AddRange(_sortableObjects.OfType<SwitchingFadeTimelyRefresh>());
            SwitchingTimelyRefreshes.AddRange(_spotObjects.OfType<SwitchingFadeTimelyRefresh>());
            SwitchingTimelyRefreshes.AddRange(_shiningObjects.OfType<SwitchingFadeTimelyRefresh>());
            SwitchingTimelyRefreshes.AddRange(_fadeRenderers.OfType<SwitchingFadeTimelyRefresh>());
        }

        public void ApplyPlayData()
        {
            // Stoppable timely objects are halted before the setting-based objects are shown and
            // everything is refreshed.
            foreach (var sortableObject in _sortableObjects.OfType<IStopTimely>())
            {
                sortableObject.Stop();
            }

            var value = GameManager.Instance.CurrentPlayData.Settings[idSet.setting.housework.kitchen.movableObject];
            // Only switching objects whose Value equals the saved setting are shown; the others
            // are left as they are, not hidden.
            SwitchingTimelyRefreshes.ForEach(switching =>
            {
                if (switching.Value == value)
                    switching.Show();
            });

            foreach (var timelyRefresh in TimelyRefreshes)
            {
                timelyRefresh.RefreshTimely();
            }
        }

        public void SubscribeObserver()
        {
            TimeManager.Instance
                .Observe(TimeManager.LocalCurrentTime, _ => RefreshTimely())
                .AddTo(this);
        }


        public override Transform GetCharacterSetPoint(int setPointID)
        {
            // Example: with a MioChair at this set point, the living room as the last entered room
            // and the spaghetti game started today, the character goes to the living-room move
            // point. If any condition fails, or the point has no MioChair, the base set point is
            // used.
            _setPoints[(SetPointID)setPointID].TryGetComponent<MioChair>(out var mioChair);
            return mioChair != null && HomeManager.LocalLastEnteredRoom == HomeManager.Instance.LivingRoom && mioChair.IsUsing
                ? _livingRoomMovePoint.transform
                : base.GetCharacterSetPoint(setPointID);
        }

        public override bool SetSectorState(int stateID, int value)
        {
            _ = stateID;
            _ = value;

            // The arguments are ignored. The move point is set to the living-room one only if none
            // is assigned yet, and the call always reports success.
            MovePoint ??= _livingRoomMovePoint;

            return true;
        }


        public bool CanEnter() => MiniGameUtility.IsTodayStart(MiniGameID.GAME_SPAGHETTI);

        public string CannotEnterReason() => "옷 갈아입고 나와야겠다";


        public override async UniTask<bool> Enter()
        {
            await base.Enter();
            Show();

            // From() makes the first tween start 11 units further along Z and return to the
            // current Z over 8 seconds. The appended 2-second move then goes to the home's
            // position, and the sequence is kept in _sequence and registered with Home.
            Home.RegisterActionTimeline(_sequence = DOTween.Sequence()
                .Join(transform.DOMoveZ(transform.localPosition.z + 11, 8).From())
                .Append(transform.DOMove(Home.Home.transform.position, 2).SetEase(Ease.InOutSine)));

            return true;
        }

        public override async UniTask<bool> Exit()
        {
            await base.Exit();

            return true;
        }

        public override void Show()
        {
            base.Show();

            foreach (var sortableObject in _sortableObjects)
            {
                sortableObject.enabled = true;
            }

            foreach (var shiningObject in _spotObjects)
            {
                shiningObject.Show();
            }

            foreach (var shiningObject in _shiningObjects)
            {
                shiningObject.Show();
            }

            // ApplyPlayData refreshes every timely object again, so each one is refreshed twice
            // per Show.
            RefreshTimely();

            ApplyPlayData();
        }

        public override void Hide()
        {
            base.Hide();

            var originalPosition = transform.position;
            // This is the unit vector from the room toward the home. Both tweens below run from 1
            // to 0 and leave the room at originalPosition; for example, at x = 0.5 the second
            // tween puts it half a unit toward the home.
            var moveDirection = (Home.Home.transform.position - originalPosition).normalized;

            DOTween.Sequence()
                .Append(DOTween.To(() => 1f, x =>
                {
                    transform.position = originalPosition - moveDirection * (x * 0.1f);
                }, 0, 0.1f))
                .Join(DOTween.To(() => 1f, x =>
                {
                    transform.position = originalPosition + moveDirection * (x * 1f);
                }, 0, 1f).SetEase(Ease.InSine));
        }

        public void RefreshTimely()
        {
            foreach (var timelyRefresh in TimelyRefreshes)
            {
                timelyRefresh.RefreshTimely();
            }
        }
    }
}
