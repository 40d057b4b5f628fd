/*
 * Runs the warehouse sector that the player enters and leaves by elevator. Init makes every listed
 * spot object interactable, refreshes each registered ITimelyRefresh and dims the fade renderers.
 * Enter activates the sector and runs PlayExitSequence alongside a camera focus on this sector.
 * Exit runs PlayEnterSequence alongside a focus back on HotelMain, then deactivates the sector.
 * Both methods store their DOTween sequence in _sequence and await it. Three game events trigger
 * RefreshTimely, which forwards to each spot object. The two sequence builders move the player
 * between the In and Out set points, shift the fog, move sortable objects above the fog layer and
 * fade them.
 */
using System.Collections.Generic;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Obmelia.PlayScene.Board;
using Obmelia.UISystem;
using Plugins.Extensions;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Rendering;

namespace Obmelia.PlayScene.Hotel.Warehouse
{
    public class HotelWarehouse : HotelSector, ISubscriber, IHaveEnterCondition, ITimelyRefresh
    {
        #region Serialized Fields

        /// <summary>
        /// Keys are SetPointID values; the int-keyed SetPoints view is built from this dictionary.
        /// </summary>
        [SerializeField] public SerializedDictionary<SetPointID, Transform> _setPoints;

        [Space] [SerializeField] public List<SortingGroup> _sortableObjects;
        [SerializeField] public List<SpotObject> _spotObjects;
        [SerializeField] public List<SpriteRenderer> _fadeRenderers;

        [Space] [SerializeField] public MovePoint _elevatorMovePoint;

        #endregion

        #region Properties

        public override string Name => Strings.ParkingElevatorTitle();
        /// <summary>
        /// Builds a new dictionary on every read, casting each SetPointID key to int.
        /// </summary>
        public override IReadOnlyDictionary<int, Transform> SetPoints => _setPoints.ToDictionary(kvp => (int)kvp.Key, kvp => kvp.Value);
        public override string Floor => PlayScene.Settings.ParkingFloor;

        #endregion

        #region Fields

        /// <summary>
        /// Enter and Exit each overwrite this with a fresh sequence, so it holds only the most
        /// recent transition.
        /// </summary>
        public Sequence _sequence;

        /// <summary>
        /// Starts empty. Init calls RefreshTimely once on each entry present at that time.
        /// </summary>
        public readonly List<ITimelyRefresh> TimelyRefreshes = new();

        #endregion
        public override void Init(Hotel hotel)
        {
            // The base setup runs first; the loops below then act on the sector's own lists.
            base.Init(hotel);

            foreach (SpotObject spotObject in _spotObjects)
            {
                spotObject.Interactable = true;
            }

            foreach (ITimelyRefresh timelyRefreshe in TimelyRefreshes)
            {
                timelyRefreshe.RefreshTimely();
            }

            foreach (SpriteRenderer fadeRenderer in _fadeRenderers)
            {
                // Dims each renderer at once to the unfocused alpha. The sequence callbacks later
                // tween toward this same alpha.
                fadeRenderer.color = fadeRenderer.color.WithAlpha(Settings.PlayerColorUnfocusedAlpha);
            }
        }

        public void SubscribeObserver()
        {
            // All three events call the same parameterless refresh, which forwards to every spot
            // object.
            Events.OutdoorElevatorUnlocked.Subscribe(RefreshTimely);
            Events.MaintenanceRemoteControlZapperSolved.Subscribe(RefreshTimely);
            Events.GoldenSpiralMapPieceCollected.Subscribe(RefreshTimely);
        }

        /// <summary>
        /// Entry is never blocked, so the reason is always empty.
        /// </summary>
        public bool CanEnter() => true;

        public string CannotEnterReason() => string.Empty;

        public override Transform GetCharacterSetPoint(int setPointID)
        {
            // An unknown ID only logs an error. TryGetValue then leaves setPoint null, and that
            // null is returned.
            if (!_setPoints.TryGetValue((SetPointID)setPointID, out Transform setPoint))
                Debug.LogError($"Invalid SetPoint ID : {setPointID}");

            return setPoint;
        }

        /// <summary>
        /// The sector is activated before the tweens are built, so its objects exist while they
        /// animate. Join starts the camera focus and the player sequence together. The method
        /// always returns true once the sequence completes.
        /// </summary>
        public override async UniTask<bool> Enter()
        {
            gameObject.SetActive(true);
            _sequence = DOTween.Sequence();
            _sequence.Join(ProCamera2D.Instance.FocusOnBackcrop<HotelWarehouse>());
            _sequence.Join(PlayExitSequence());
            await _sequence.AsyncWaitForCompletion();

            return true;
        }

        /// <summary>
        /// Deactivation waits until the sequence completes, so the fade and move stay visible.
        /// </summary>
        public override async UniTask<bool> Exit()
        {
            _sequence = DOTween.Sequence();
            _sequence.Join(PlayEnterSequence());
            _sequence.Join(ProCamera2D.Instance.FocusOnBackcrop<HotelMain>());
            await _sequence.AsyncWaitForCompletion();
            gameObject.SetActive(false);

            return true;
        }
        /// <summary>
        /// Forwards to every spot object in _spotObjects; the TimelyRefreshes list is not used
        /// here.
        /// </summary>
        public void RefreshTimely()
        {
            foreach (SpotObject spotObject in _spotObjects)
            {
                spotObject.RefreshTimely();
            }
        }

        #region Unusual Functions

        /// <summary>
        /// Used by Exit. The player first walks to the In set point. The camera then shifts 2.25
        /// units in the walking direction; for example, left gives an offset of (-2.25, 0). The
        /// player is flipped, walks to the castle destination with the elevator animation starting
        /// after 0.2 s, the fog tweens to weight 1 and the MovePoint starts. SetEase applies
        /// OutQuad to the whole sequence, whatever its place in the chain. Finally the offset
        /// resets, and the sortable objects fade out while the callback reorders them and relocates
        /// the player.
        /// </summary>
        public Sequence PlayEnterSequence()
        {
            Vector3 originalPosition = HotelField.Player.CharacterAnimation.Position;
            // A skeleton ScaleX of exactly 1 gives left; any other value, including -1, gives
            // right.
            Vector2 moveDirection = HotelField.Player.CharacterAnimation.MainSkeletonGraphic.Skeleton.ScaleX == 1 ? Vector2.left : Vector2.right;

            return Global.Player.PlayCharacterMove(PartyMemberID.J, moveDirection.normalized, false, GetCharacterSetPoint((int)SetPointID.In), 1f, 0.2f, 0.5f)
                .AppendCallback(() => PlayScene.CameraController.Offset = moveDirection * 2.25f)
                .AppendCallback(() => Global.Player.GetCharacter(PartyMemberID.J).CharacterAnimation.FlipX(!moveDirection.Equals(Vector2.left)))
                .Append(Global.Player.PlayCharacterMove(PartyMemberID.J, moveDirection.normalized, false, HotelField._moveSettings._castleMovementDestination, 0.5f, 0f))
                .Join(DOVirtual.DelayedCall(0.2f, () => HotelField.Player.CharacterAnimation.PlayEnterElevatorAnimation(HotelField._moveSettings._castleMovementDestination.position)))
                .JoinCallback(() => PlayScene.HotelMain.Fog.DOWeight(1, 1f))
                .SetEase(Ease.OutQuad)
                .JoinCallback(() => HotelField._moveSettings._castleMovementDestination.GetComponent<MovePoint>().StartMove())
                .Join(HotelField._moveSettings._castleMovementDestination.GetComponent<MovePoint>().DOMove())
                .AppendCallback(() => PlayScene.CameraController.Offset = Vector2.zero)
                .Append(_sortableObjects.DOFade(0, 0.5f)
                    .JoinCallback(() =>
                    {
                        // The fog is placed on the player before it is activated, so it appears
                        // where the player stands.
                        PlayScene.HotelMain.Fog.transform.position = HotelField.Player.CharacterAnimation.Position;
                        PlayScene.HotelMain.Fog.gameObject.SetActive(true);
                        PlayScene.BackCrop.DOFade(0, 0.5f);
                        
                        foreach (SortingGroup sortable in _sortableObjects)
                        {
                            // MaxLayerOrder + 1 sorts these objects above every order HotelMain
                            // uses, and the named layer puts them above the fog.
                            sortable.sortingOrder = HotelMain.MaxLayerOrder + 1;
                            sortable.sortingLayerName = PlayScene.Settings.AboveFogLayerName;
                        }
                        foreach (SpotObject spotObject in _spotObjects)
                        {
                            // Spot objects are deactivated here, and PlayExitSequence activates
                            // them again.
                            spotObject.gameObject.SetActive(false);
                        }
                        
                        // The destination is set to Out first; the player is then placed at that
                        // destination's Position and flipped.
                        HotelField.MoveSettings._elevatorDestination.PointID = (int)SetPointID.Out;
                        HotelField.Player.CharacterAnimation.transform.position = HotelField.MoveSettings._elevatorDestination.Position;
                        HotelField.Player.CharacterAnimation.FlipX(true);
                        
                        foreach (SpriteRenderer fadeRenderer in _fadeRenderers)
                        {
                            fadeRenderer.DOColor(fadeRenderer.color.WithAlpha(Settings.PlayerColorUnfocusedAlpha), 0.5f);
                        }
                    }));
        }

        /// <summary>
        /// Used by Enter. Everything before the return runs as soon as this method is called, not
        /// when the tween plays: spot objects reappear and the player is placed at the In
        /// destination.
        /// </summary>
        public Sequence PlayExitSequence()
        {
            Vector3 originalPosition = HotelField.Player.CharacterAnimation.Position;

            foreach (SpotObject spotObject in _spotObjects)
            {
                spotObject.gameObject.SetActive(true);
            }
            
            HotelField.MoveSettings._elevatorDestination.PointID = (int)SetPointID.In;
            HotelField.Player.CharacterAnimation.transform.position = HotelField.MoveSettings._elevatorDestination.Position;
            HotelField.Player.CharacterAnimation.FlipX(true);

            // The elevator animation targets a point 2.25 units right of where the player stood.
            // For example, a start of (10, 0, 0) gives (12.25, 0, 0). The sortable objects fade in
            // over 1 s while the player walks left to the Out set point. The camera then shifts
            // 2.25 left, and the player walks on to the castle destination.
            return DOVirtual.DelayedCall(0.2f, () => HotelField.Player.CharacterAnimation.PlayEnterElevatorAnimation(originalPosition + Vector3.right * 2.25f))
                .Join(_sortableObjects.DOFade(1, 1f)
                    .JoinCallback(() =>
                    {
                        // The fog shift is relative, so each call moves the fog another 2.25 units
                        // right.
                        PlayScene.HotelMain.Fog.transform.position += Vector3.right * 2.25f;
                        PlayScene.HotelMain.Fog.gameObject.SetActive(true);
                        
                        foreach (SpriteRenderer fadeRenderer in _fadeRenderers)
                        {
                            fadeRenderer.DOColor(fadeRenderer.color.WithAlpha(Settings.PlayerColorUnfocusedAlpha), 0.5f);
                        }
                    }))
                .Join(Global.Player.PlayCharacterMove(PartyMemberID.J, Vector2.left, false, GetCharacterSetPoint((int)SetPointID.Out), 0.5f, 1f))
                .AppendCallback(() => PlayScene.CameraController.Offset = Vector2.left * 2.25f)
                .Append(Global.Player.PlayCharacterMove(PartyMemberID.J, Vector2.left, false, HotelField._moveSettings._castleMovementDestination, 1f, 0.2f));
        }
        
        #endregion
    }
}
