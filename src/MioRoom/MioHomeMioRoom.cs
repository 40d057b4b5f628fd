/*
 * Runs the MioHome room spot: Init wires the town move point to switch scenes to the lighthouse
 * and tints the fade renderers for the current time. Enter and Exit slide the spot root and the
 * room's L2D transform between the floor enter point and their placed positions over 0.75 seconds.
 * Show registers spot objects that take timely refreshes and then refreshes them.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using MPack;
using MDorririo;
using R3;
using TR0Framework;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MioHome.MioRoom
{
    public partial class MioHomeMioRoom : MioHomeRoom, IPlayDataApply, ITimelyRefresh
    {
        public Sequence _sequence;

        public override string Name
        {
            get => gamePlayScene.Lang.Main.MioHome.MioRoom.Name;
        }
        public override IReadOnlyDictionary<int, Transform> SetPoints
        {
            // Builds a new int-keyed copy of _setPoints on every read.
            get => _setPoints.ToDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value);
        }

        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints;
        [Space]
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;
        [SerializeField] public List<SpotObject> _spotObjects;

        [Space]
        [SerializeField] public MovePoint _townMovePoint;

        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        public override void Init(MioHome mioHome)
        {
            base.Init(mioHome);

            _townMovePoint.SetOnClick(() => gamePlayScene.SceneChanger.ChangeToLightHouse().Forget());

            ApplyPlayData();
        }

        public void ApplyPlayData()
        {
            // One colour per time of day goes to all fade renderers, so calling again after a time
            // change retints them.
            Color fadeColor = ColorTable.ByTime(gamePlayData.TimeTable.CurrentTime);

            foreach (SpriteRenderer fadeRendererL2D in _fadeRenderers)
            {
                fadeRendererL2D.color = fadeColor;
            }
        }

        public override Transform GetCharacterSetPoint(int setPointID)
        {
            return _setPoints[(SetPointID)setPointID];
        }

        public override async UniTask<bool> Enter()
        {
            if (await base.Enter() == false)
                return false;

            // From() makes both tweens start at the enter point, the L2D offset by (24, 2, 0), and
            // end at their current positions; with the enter point at (0, 0, 0) the L2D starts at
            // (24, 2, 0).
            _sequence = DOTween.Sequence().Append(_spotRootPC.DOMove(_floorEnterPoint, 0.75f).From())
                                          .Join(mioRoomL2D.transform.DOMove(_floorEnterPoint + new Vector3(24, 2, 0), 0.75f).From());

            // The wait is skipped unless the sequence is active and playing.
            if (_sequence.IsActive() && _sequence.IsPlaying())
                await _sequence.AsyncWaitForCompletion();

            return true;
        }
        public override async UniTask<bool> Exit()
        {
            if (await base.Exit() == false)
                return false;

            // Without From(), the same targets now travel toward the enter point, reversing the
            // entry slide.
            _sequence = DOTween.Sequence().Append(_spotRootPC.DOMove(_floorEnterPoint, 0.75f))
                                          .Join(mioRoomL2D.transform.DOMove(_floorEnterPoint + new Vector3(24, 2, 0), 0.75f));

            if (_sequence.IsActive() && _sequence.IsPlaying())
                await _sequence.AsyncWaitForCompletion();

            return true;
        }

        public override void Show()
        {
            base.Show();

            foreach (SpotObject spotObject in _spotObjects)
            {
                // The Contains check keeps repeated Show calls from registering an object twice.
                if (spotObject is ITimelyRefresh timelyRefresh && TimelyRefreshes.Contains(timelyRefresh) == false)
                    TimelyRefreshes.Add(timelyRefresh);
            }

            RefreshTimely();
        }
        public void RefreshTimely()
        {
            foreach (ITimelyRefresh timeRefresh in TimelyRefreshes)
            {
                timeRefresh.RefreshTimely();
            }
        }
    }
}
