/*
 * Controls one home room: character set points, spot and shining objects that are toggled around
 * active events, and slide-and-fade DOTween transitions for entering and leaving.
 * SubscribeObserver registers the room for hourly refresh and wires the event handlers. Entering
 * an active event disables every spot and shining object, moves the event window under Home's
 * parent and makes the projector follow it instead of Takane; exiting re-enables them and hands
 * the projector back to Takane. ApplyPlayData sets the same projector and parent state from saved
 * data. Enter plays the living-room slide, fades in, places Takane on the sofa point, fades out
 * and readies the next room.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

namespace Obmelia.PlayScene.Home.TakaneRoom
{
    public partial class HomeTakaneRoom : HomeRoom, ISubscriber, IPlayDataApply, IHaveEnterCondition, ITimelyRefresh
    {
        /// <summary>
        /// Keyed by SetPointID; SetPoints and GetCharacterSetPoint convert between these keys and
        /// plain ints.
        /// </summary>
        [SerializeField]
        public SerializedDictionary<SetPointID, Transform> _setPoints;

        [SerializeField] [Space] public List<SortingGroup> _sortableObjects;
        [SerializeField] public List<SpotObject> _spotObjects;
        [SerializeField] public List<ShiningObjectBase> _shiningObjects;
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;

        [Space] [SerializeField] public MovePoint _livingRoomMovePoint;

        [Space]
        [SerializeField]
        public SpriteRenderer _livingRoomMoveSpriteRenderer;

        /// <summary>
        /// Shared by both parameterless FadeIn and FadeOut, so starting one kills whichever of them
        /// is still running.
        /// </summary>
        public Sequence _sequence;
        /// <summary>
        /// Held so that a new living-room slide can kill the previous one before it starts.
        /// </summary>
        public Sequence _livingRoomMoveSpriteSequence;
        public override string Name => "TakaneRoom";

        /// <summary>
        /// Builds a new dictionary on every read, casting each SetPointID key to int.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints =>
            _setPoints.ToDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value);

        public override void Init(Home home, RoomID roomID)
        {
            base.Init(home, roomID);
        }
        #region ISubscriber

        public void SubscribeObserver()
        {
            // All three branches register the same hourly group, so the room ID read here does not
            // change the result.
            switch (_roomID)
            {
                case RoomID.LivingRoom:
                    GameClock.Instance.RegisterRefreshGroup(RefreshGroupType.Hour, this);
                    break;
                case RoomID.TakaneRoom:
                    GameClock.Instance.RegisterRefreshGroup(RefreshGroupType.Hour, this);
                    break;
                default:
                    GameClock.Instance.RegisterRefreshGroup(RefreshGroupType.Hour, this);
                    break;
            }

            // Assigned after the switch, so the switch sees the value _roomID had before.
            _roomID = RoomID.TakaneRoom;
            this.AddObserver(Home.instance.ShowAllGuestsRoom, EventKey.OnShowAllGuestsRoomVFXCompleted);
            this.AddObserver(Home.instance.HideAllGuestsRoom, EventKey.OnHideAllGuestsRoomVFXCompleted);
            // Runs on OnEnterActiveEvent and freezes the room while an event window is active.
            this.AddObserver(() =>
            {
                foreach (var spotObject in _spotObjects)
                {
                    spotObject.Interactable = false;
                }

                foreach (var shiningObject in _shiningObjects)
                {
                    shiningObject.enabled = false;
                }

                // Passing false keeps the window's local position, rotation and scale values under
                // the new parent.
                EnvironmentManager.instance.ActiveEventWindow.transform.SetParent(Home.instance.transform.parent,
                    false);

                // Unregister then register, so the projector tracks the event window rather than
                // Takane.
                Projector.instance.UnregisterClosestPlayer(_takane.transform);
                Projector.instance.RegisterClosestPlayer(EnvironmentManager.instance.ActiveEventWindow.transform);
                // Room sprites are unloaded only while the current mission has not succeeded.
                if (PublicDataModel.instance.UserData.CurrentMission.IsSuccess() == false)
                {
                    GameSpriteLoader.UnloadHomeTakaneRoom();
                }
            }, EventKey.OnEnterActiveEvent);
            // Runs on OnExitActiveEvent and restores interaction and projector tracking; the event
            // window's parent is not changed here.
            this.AddObserver(() =>
            {
                foreach (var spotObject in _spotObjects)
                {
                    spotObject.Interactable = true;
                }

                foreach (var shiningObject in _shiningObjects)
                {
                    shiningObject.enabled = true;
                }

                Projector.instance.UnregisterClosestPlayer(EnvironmentManager.instance.ActiveEventWindow.transform);
                Projector.instance.RegisterClosestPlayer(_takane.transform);
            }, EventKey.OnExitActiveEvent);
        }

        public void ApplyPlayData()
        {
            // When the saved home room is this room, the event window setup matches the
            // enter-event handler, but sprites are unloaded without the mission success check.
            if (Home.instance.HomeRoomID == RoomID.TakaneRoom)
            {
                Projector.instance.UnregisterClosestPlayer(_takane.transform);
                Projector.instance.RegisterClosestPlayer(EnvironmentManager.instance.ActiveEventWindow.transform);

                EnvironmentManager.instance.ActiveEventWindow.transform.SetParent(Home.instance.transform.parent,
                    false);
                
                GameSpriteLoader.UnloadHomeTakaneRoom();
            }
            else
            {
                Projector.instance.UnregisterClosestPlayer(EnvironmentManager.instance.ActiveEventWindow.transform);
                Projector.instance.RegisterClosestPlayer(_takane.transform);

                // Otherwise the window goes back under the environment manager, again keeping its
                // local values.
                EnvironmentManager.instance.ActiveEventWindow.transform.SetParent(_environmentManager.transform,
                    false);
            }
        }

        #endregion

        #region 世界事件

        public override Transform GetCharacterSetPoint(int setPointID)
        {
            // The int is cast back to SetPointID; an ID with no entry returns null.
            return _setPoints.TryGetValue((SetPointID)setPointID, out var setPoint) ? setPoint : null;
        }

        #endregion

        #region IHaveEnterCondition

        public bool CanEnter()
        {
            return true;
        }

        public string CannotEnterReason()
        {
            return "你為什麼無法進入崇音的隔壁的隔壁的隔壁的家？";
        }

        #endregion

        #region 家切換房間事件

        public override async UniTask<bool> Enter()
        {
            // Set before any awaits, so the room ID and camera target change before the transition
            // plays.
            _roomID = RoomID.TakaneRoom;
            CameraFollowTarget = _takane.transform;

            SoundManager.Play(SoundID.LittleRatRoadRunning);
            // Reset to white because the slide below darkens it to black; a second entry would
            // otherwise start already dark.
            _livingRoomMoveSpriteRenderer.color = Color.white;
            await LivingRoomMoveSpriteSequence().AsyncWaitForCompletion();

            // Objects are moved after the living-room slide finishes, not during it.
            foreach (var spotObject in _spotObjects)
            {
                spotObject.Move();
            }

            foreach (var shiningObject in _shiningObjects)
            {
                shiningObject.Move();
            }

            // These renderers turn black instantly and are not tweened back in the shown code.
            foreach (SpriteRenderer fadeRenderer in _fadeRenderers)
            {
                fadeRenderer.color = Color.black;
            }

            // The root slides 150 to the left while the mask darkens over 0.3 s; FadeOut slides it
            // back 150 while clearing the mask, so x ends where it started.
            Sequence enterSequence = FadeIn();
            await enterSequence.AsyncWaitForCompletion();

            // Takane is placed and initialised while the screen is covered by the mask.
            _takane.StandingTransform = GetCharacterSetPoint((int)SetPointID.SofaStanding);
            _takane.Init();

            SoundManager.Play(SoundID.LittleRatRoadRunning);
            Sequence exitSequence = FadeOut();
            await exitSequence.AsyncWaitForCompletion();


            // Called only after the fade-out completes; the method then always reports success.
            ReadyNextRoom();

            return true;
        }

        public override async UniTask<bool> Exit()
        {
            // Exit hides the objects first and then plays the same darken-and-clear pair as Enter,
            // without placing a character.
            foreach (var spotObject in _spotObjects)
            {
                spotObject.Hide();
            }

            foreach (var shiningObject in _shiningObjects)
            {
                shiningObject.Hide();
            }

            foreach (SpriteRenderer fadeRenderer in _fadeRenderers)
            {
                fadeRenderer.color = Color.black;
            }

            Sequence enterSequence = FadeIn();
            await enterSequence.AsyncWaitForCompletion();

            Sequence exitSequence = FadeOut();
            await exitSequence.AsyncWaitForCompletion();

            return true;
        }

        #endregion

        #region 刷新

        /// <summary>
        /// RefreshTimely forwards the hourly refresh to each entry in list order.
        /// </summary>
        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        public void RefreshTimely()
        {
            foreach (var timelyRefresh in TimelyRefreshes)
            {
                timelyRefresh.RefreshTimely();
            }
        }

        #endregion

        #region Sequence

        /// <summary>
        /// 淡出動畫
        /// </summary>
        Sequence FadeIn()
        {
            // Killing the previous tween stops it from fighting this one over _rootRect and
            // _blackMask.
            _sequence?.Kill();
            _sequence = DOTween.Sequence();

            // The target is read when the tween is built, for example x 40 goes to -110 in 0.3 s,
            // with the Join running the mask fade at the same time.
            _sequence.Append(_rootRect.DOAnchorPosX(_rootRect.anchoredPosition.x - 150f, 0.3f));
            _sequence.Join(DOTween.To(() => _blackMask.color,
                x => _blackMask.color = x,
                Color.black,
                0.3f));

            return _sequence;
        }

        static Sequence FadeIn(SpriteRenderer spriteRenderer)
        {
            // The start position is captured when the tween is built; the renderer moves 150 left
            // while its colour goes to black, both over 0.3 s.
            Vector3 originalPosition = spriteRenderer.transform.localPosition;
            Sequence sequence = DOTween.Sequence();

            sequence.Append(spriteRenderer.transform.DOLocalMoveX(originalPosition.x - 150f, 0.3f));
            sequence.Join(spriteRenderer.DOColor(Color.black, 0.3f));

            return sequence;
        }

        static Sequence FadeOut(SpriteRenderer spriteRenderer)
        {
            Vector3 originalPosition = spriteRenderer.transform.localPosition;
            Sequence sequence = DOTween.Sequence();

            // Two Appends run one after the other: 0.3 s moving 150 right, then 0.3 s fading to
            // clear, 0.6 s in total.
            sequence.Append(spriteRenderer.transform.DOLocalMoveX(originalPosition.x + 150f, 0.3f));
            sequence.Append(spriteRenderer.DOColor(Color.clear, 0.3f));

            return sequence;
        }

        /// <summary>
        /// 淡入動畫
        /// </summary>
        Sequence FadeOut()
        {
            // Kills any running FadeIn first, because both share _sequence.
            _sequence?.Kill();
            _sequence = DOTween.Sequence();

            // Mirrors FadeIn: x goes 150 right from its current value while the mask goes to clear
            // over 0.3 s.
            _sequence.Append(_rootRect.DOAnchorPosX(_rootRect.anchoredPosition.x + 150f, 0.3f));
            _sequence.Join(DOTween.To(() => _blackMask.color,
                x => _blackMask.color = x,
                Color.clear,
                0.3f));

            return _sequence;
        }

        /// <summary>
        /// 客廳移動畫面
        /// </summary>
        Sequence LivingRoomMoveSpriteSequence()
        {
            // Kills any running slide, so a repeated entry restarts from the current position.
            _livingRoomMoveSpriteSequence?.Kill();
            _livingRoomMoveSpriteSequence = DOTween.Sequence();

            // Timeline: 0 to 0.25 s move 150 right, 0.25 to 0.5 s wait, 0.5 to 1.0 s darken to
            // black, 1.0 to 1.25 s move to local x 0, which is 1.25 s in total.
            _livingRoomMoveSpriteSequence.Append(_livingRoomMoveSpriteRenderer.transform
                .DOLocalMoveX(_livingRoomMoveSpriteRenderer.transform.localPosition.x + 150f, 0.25f));
            _livingRoomMoveSpriteSequence.AppendInterval(0.25f);
            _livingRoomMoveSpriteSequence.Append(DOTween.To(
                () => _livingRoomMoveSpriteRenderer.color,
                x => _livingRoomMoveSpriteRenderer.color = x,
                Color.black,
                0.5f));
            _livingRoomMoveSpriteSequence.Append(_livingRoomMoveSpriteRenderer.transform
                .DOLocalMoveX(0, 0.25f));

            return _livingRoomMoveSpriteSequence;
        }

        #endregion
    }
}
