/*
 * Runs the bathroom room inside HomeRoom's enter and exit flow. Init prepares every spot and
 * shining object and subscribes each one to Washer._observer. Enter runs only if the base enter
 * succeeds. It then shows the room, gives the fade renderers the sprite for the current time, and
 * registers two condition callbacks. Each callback cross-fades the two fade renderers when the
 * time reaches its pair of TimeIDs. SetPoints exposes the enum-keyed set points with int keys for
 * the base class.
 */
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Home.BathRoom
{
    public class HomeBathRoom : HomeRoom, IHaveEnterCondition, ISubscriber, ITimelyRefresh
    {
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints;

        [Space(15f)]
        [SerializeField] public List<SpotObject> _spotObjects;
        [SerializeField] public List<ShiningObjectBase> _shiningObjects;
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;

        [Space(15f)]
        [SerializeField] public MovePoint _livingRoomMovePoint;

        public Sequence _sequence;
        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        #region Properties

        public override string Name => "욕실";

        /// <summary>
        /// Builds an int-keyed view on each read by casting each SetPointID key. For example, the
        /// key (SetPointID)2 is exposed as 2.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToReadOnlyDictionary(keyValuePair => (int)keyValuePair.Key, keyValuePair => keyValuePair.Value);

        #endregion

        public override void Init(Home home, RoomID roomID)
        {
            base.Init(home, roomID);

            _spotObjects.ForEach(spotObj => spotObj.Init());
            _shiningObjects.ForEach(shiningObj => shiningObj.Init());

            SubscribeObserver();
        }

        public void SubscribeObserver()
        {
            _spotObjects.ForEach(spotObj => Washer._observer.Subscribe(spotObj));
            _shiningObjects.ForEach(shiningObj => Washer._observer.Subscribe(shiningObj));
        }

        /// <summary>
        /// Reverses the cast in SetPoints, so an int passed here must equal the numeric value of
        /// one of the configured SetPointID keys.
        /// </summary>
        public override Transform GetCharacterSetPoint(int setPointID) => _setPoints[(SetPointID)setPointID];

        #region EnterPortalCondition

        /// <summary>
        /// The bathroom is always enterable, and the reason is null because there is never a
        /// refusal to explain.
        /// </summary>
        public bool CanEnter() => true;
        public string CannotEnterReason() => null;
        #endregion

        public override async UniTask<bool> Enter()
        {
            var result = await base.Enter();
            // When the base enter fails, nothing is shown and no fade callbacks are registered.
            if (!result) return false;

            Debug.Log("HomeBathRoom Enter");
            Show();

            _fadeRenderers.ForEach(renderer =>
            {
                // Every fade renderer gets the same sprite: the first "Fade" entry whose key
                // matches the current time. If no entry matches, First throws.
                renderer.sprite = MainGameManager.SpriteManager.GetSprite(this, "Fade").First(x => x.Key == MainGameManager.Instance.CurrentTime).Value;
            });

            // Stops a sequence left over from an earlier entry before a new one is made.
            _sequence?.Kill();
            _sequence = DOTween.Sequence();

            // For AM6_12 or PM15_21, renderer 0 fades in while renderer 1 fades out over 2
            // seconds. This callback and the next one both index 0 and 1, so _fadeRenderers needs
            // at least two entries.
            SubscribeObserverOnce(() => MainGameManager.Instance.CurrentTime is TimeID.AM6_12 or TimeID.PM15_21, time =>
            {
                _sequence = DOTween.Sequence();
                _sequence.Join(_fadeRenderers[0].DOFade(1f, 2f));
                _sequence.Join(_fadeRenderers[1].DOFade(0f, 2f));
                _sequence.Play();
            });
            // This is the mirror case for AM12_22 or PM21_23: renderer 1 fades in and renderer 0
            // fades out.
            SubscribeObserverOnce(() => MainGameManager.Instance.CurrentTime is TimeID.AM12_22 or TimeID.PM21_23, time =>
            {
                _sequence = DOTween.Sequence();
                _sequence.Join(_fadeRenderers[1].DOFade(1f, 2f));
                _sequence.Join(_fadeRenderers[0].DOFade(0f, 2f));
                _sequence.Play();
            });

            return true;
        }

        public override async UniTask<bool> Exit()
        {
            var result = await base.Exit();
            // The room is hidden only after the base exit reports success.
            if (!result) return false;

            Debug.Log("HomeBathRoom Exit");
            Hide();

            return true;
        }

        public override void Show()
        {
            Debug.LogFormat("{0} Show", Name);

            base.Show();
        }

        public override void Hide()
        {
            Debug.LogFormat("{0} Hide", Name);

            base.Hide();
        }

        public void RefreshTimely()
        {
            // Only the spot objects are refreshed here; the shining objects are not.
            _spotObjects.ForEach(spotObj => spotObj.RefreshTimely());
        }
    }
}
