/*
 * Runs the second-floor hallway room: on Init it subscribes RefreshTimely to time updates, Enter
 * shows its spot objects and starts the hallway music, and RefreshTimely animates the fading
 * sprites and the living-room move sprite to match day or night. Two tween fields hold the running
 * animations, and each is killed with completion before being replaced so a new animation starts
 * from the finished state of the old one. The static helpers build sequences for a given renderer,
 * and the Asami room helpers slide that move point's sprite along its own right axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.UI;
using Obmelia.Utilities;
using UnityEngine;

namespace Obmelia.PlayScene.Home.SecondFloor
{
    public class HomeSecondFloorHallway : HomeRoom, ISubscriber, ITimelyRefresh
    {
        #region Serialized Fields

        /// <summary>
        /// Keyed by the SetPointID enum; SetPoints and GetCharacterSetPoint convert between it and
        /// the int IDs used by the HomeRoom overrides.
        /// </summary>
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints;
        
        [Space]
        [SerializeField] public List<SpotObject> _spotObjects;
        [SerializeField] public List<ShiningObjectBase> _shiningObjects;

        [SerializeField] public List<SpriteRenderer> _fadeRenderers;
    
        [Space]
        [SerializeField] public MovePoint _asamiRoomMovePoint;
        [SerializeField] public MovePoint _playerRoomMovePoint;
        [SerializeField] public MovePoint _livingRoomMovePoint;

        [Space]
        [SerializeField] public SpriteRenderer _livingRoomMoveSpriteRenderer;

        #endregion

        #region Private Fields

        public Sequence _sequence;

        public Sequence _livingRoomMoveSpriteSequence;

        #endregion

        public readonly List<ITimelyRefresh> TimelyRefreshes = new List<ITimelyRefresh>();

        #region Override Properties

        public override string Name => nameof(HomeSecondFloorHallway);
        /// <summary>
        /// Builds a new dictionary on every read, casting each enum key to its int value.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints =>
            _setPoints.ToDictionary(pair => (int)pair.Key, pair => pair.Value);

        #endregion

        #region Initialize

        public override void Init(Home home, RoomID roomID)
        {
            base.Init(home, roomID);

            // Subscribing here means time updates reach the hallway from initialization on, not
            // only while it is entered.
            SubscribeObserver();
        }

        #endregion

        #region Subscribe

        public void SubscribeObserver()
        {
            HomeBackgroundManager.Instance.AddListener(MessageString.Time_Update, RefreshTimely);
        }

        #endregion
        
        #region Transit Set Point

        public override Transform GetCharacterSetPoint(int setPointID)
        {
            // An int with no matching entry yields null instead of throwing.
            return _setPoints.TryGetValue((SetPointID)setPointID, out var point) ? point : null;
        }

        #endregion

        #region Enter & Exit

        public override async UniTask<bool> Enter()
        {
            // Base Enter is awaited first; Show and the music run whatever it returned, and its
            // result is passed back unchanged.
            var result = await base.Enter();
            
            Show();

            BackgroundMusicManager.Instance.PlayBackgroundMusic(BackgroundMusicID.HomeSecondFloorHallway, _home.CurrentTime, true);

            return result;
        }

        public override async UniTask<bool> Exit()
        {
            var result = await base.Exit();

            return result;
        }

        #endregion

        #region Show & Hide

        public override void Show()
        {
            foreach (var spot in _spotObjects)
            {
                // Each spot is re-initialized on every Show call, not just the first.
                spot.Init();
                spot.Show();
            }
        }

        public override void Hide()
        {
            foreach (var spot in _spotObjects) spot.Hide();
        }
        

        #endregion

        #region Refresh

        public void RefreshTimely()
        {
            // Kill(true) completes the running fade sequence, so its OnComplete position resets
            // run before the next sequence captures positions.
            _sequence?.Kill(true);

            switch (_home.CurrentTime)
            {
                // Any TimeID other than Night takes the day path.
                case TimeID.Day:
                default:
                    Sequence_Fade_Hide();

                    _livingRoomMoveSpriteSequence?.Kill(true);

                    _livingRoomMoveSpriteSequence = Sequence_LivingRoomMove_Shake(_livingRoomMoveSpriteRenderer);
                    break;
                case TimeID.Night:
                    Sequence_Fade_Show();

                    _livingRoomMoveSpriteSequence?.Kill(true);

                    _livingRoomMoveSpriteSequence = Sequence_LivingRoomMove_Stop(_livingRoomMoveSpriteRenderer);
                    break;
            }
        }

        #endregion

        #region Animations

        public void Sequence_Fade_Hide()
        {
            Sequence sequence = DOTween.Sequence();

            foreach (var spriteRenderer in _fadeRenderers)
            {
                // Captured before tweening so the completion callback can put the sprite back
                // where it started.
                Vector3 originalPosition = spriteRenderer.transform.localPosition;

                sequence.Join(spriteRenderer.DOFade(0, AnimationConfig.Default_Duration));
                // Example: a sprite at y = 2 fades to 0 while sliding to 1.9, then snaps back to 2
                // on completion, so a later Sequence_Fade_Show starts from the original height.
                sequence.Join(spriteRenderer.transform
                    .DOLocalMoveY(originalPosition.y - .1f, AnimationConfig.Default_Duration)
                    .SetEase(AnimationConfig.OutExpo)
                    .OnComplete(() => spriteRenderer.transform.localPosition = originalPosition));
            }

            _sequence = sequence;
        }

        public void Sequence_Fade_Show()
        {
            Sequence sequence = DOTween.Sequence();

            foreach (var spriteRenderer in _fadeRenderers)
            {
                Vector3 originalPosition = spriteRenderer.transform.localPosition;

                // The sprite is dropped 0.1 below its resting height first, then rises back while
                // fading in, mirroring the hide animation.
                spriteRenderer.transform.localPosition = new Vector3(originalPosition.x, originalPosition.y - .1f,
                    originalPosition.z);

                sequence.Join(spriteRenderer.DOFade(1, AnimationConfig.Default_Duration));
                sequence.Join(spriteRenderer.transform
                    .DOLocalMoveY(originalPosition.y, AnimationConfig.Default_Duration)
                    .SetEase(AnimationConfig.OutExpo));
            }

            _sequence = sequence;
        }

        /// <summary>
        /// Shakes only on the x axis by up to 0.1 for 0.75 seconds; Join runs the 0.3-second
        /// fade-in alongside the shake rather than after it.
        /// </summary>
        public static Sequence Sequence_LivingRoomMove_Shake(SpriteRenderer spriteRenderer)
        {
            const float shakeMagnitude = .1f;
            const float shakeDuration = .75f;

            Vector3 originalPosition = spriteRenderer.transform.localPosition;

            Sequence sequence = DOTween.Sequence();

            // The shake's own completion restores the position captured above, undoing any offset
            // the shake leaves behind.
            sequence.Append(spriteRenderer.transform
                .DOShakePosition(shakeDuration, new Vector3(shakeMagnitude, 0, 0))
                .OnComplete(() => spriteRenderer.transform.localPosition = originalPosition));

            sequence.Join(spriteRenderer.DOFade(1, .3f));

            return sequence;
        }

        public static Sequence Sequence_LivingRoomMove_Stop(SpriteRenderer spriteRenderer)
        {
            Sequence sequence = DOTween.Sequence();

            sequence.Append(spriteRenderer.DOFade(0, .3f));

            sequence.OnComplete(() => spriteRenderer.transform.localPosition = Vector3.zero);
            
            return sequence;
        }
        

        /// <summary>
        /// Example: with the move point's right axis at (1, 0, 0) and the sprite at x = 3, it jumps
        /// to x = 2.075, then slides back to 3 over 0.375 seconds while fading in; z is left
        /// untouched.
        /// </summary>
        public Sequence Sequence_AsamiRoom_Fade_Show()
        {
            const float endMagnitude = .925f;
            const float duration = .375f;

            Sequence sequence = DOTween.Sequence();

            SpriteRenderer spriteRenderer = _asamiRoomMovePoint._spriteRenderer;
            var originalPosition = spriteRenderer.transform.localPosition;
            var moveDirection = _asamiRoomMovePoint.transform.right;

            spriteRenderer.transform.localPosition =
                new Vector3(originalPosition.x - endMagnitude * moveDirection.x,
                    originalPosition.y - endMagnitude * moveDirection.y, originalPosition.z);

            sequence.Append(spriteRenderer.DOFade(1, duration));

            sequence.Join(spriteRenderer.transform
                .DOLocalMove(originalPosition, duration)
                .SetEase(AnimationConfig.OutExpo));

            return sequence;
        }

        /// <summary>
        /// Fades out while sliding to the same offset that the show animation starts from, then
        /// restores the original position so the next show captures the resting spot.
        /// </summary>
        public Sequence Sequence_AsamiRoom_Fade_Hide()
        {
            const float endMagnitude = .925f;
            const float duration = .375f;

            Sequence sequence = DOTween.Sequence();

            SpriteRenderer spriteRenderer = _asamiRoomMovePoint._spriteRenderer;
            var originalPosition = spriteRenderer.transform.localPosition;
            var moveDirection = _asamiRoomMovePoint.transform.right;

            sequence.Append(spriteRenderer.DOFade(0, duration));
            sequence.Join(spriteRenderer.transform.DOLocalMove(
                new Vector3(originalPosition.x - endMagnitude * moveDirection.x,
                    originalPosition.y - endMagnitude * moveDirection.y, originalPosition.z), duration));
            sequence.OnComplete(() => { spriteRenderer.transform.localPosition = originalPosition; });

            return sequence;
        }

        #endregion
    }
}
