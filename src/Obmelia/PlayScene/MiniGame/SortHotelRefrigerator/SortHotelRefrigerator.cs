/*
 * Runs a drag-and-drop sorting game: pressing an unsorted thing starts a drag, and the pointer
 * then entering another unsorted thing resolves it. SortHotelRefrigerator holds the shared state.
 * StartDrag sets _draggingThing and SetDestinationThing sets _destinationThing, and while a
 * destination is set no new drag or destination is accepted. Dropping on the same thing cancels
 * the drag. Dropping on a thing of the same Type moves the dragged one from _needToSortThings into
 * _sortedThings, tints it and checks for clear. A different Type plays a swap-and-return animation
 * that leaves both tables untouched. Refresh rebuilds the type-to-sprite table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.SortHotelRefrigerator
{
    /// <summary>
    /// A sortable thing whose pointer events go to the owning SortHotelRefrigerator.
    /// Init(SortHotelRefrigerator, int) must set that owner before any event arrives.
    /// </summary>
    public class HotelRefrigeratorThing : MonoBehaviour, IInitializable<SortHotelRefrigerator, int>, IInitializable<RefrigeratorThingType>,
        UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler
    {
        [SerializeField]
        public RectTransform _rectTransform;
        [SerializeField]
        public UnityEngine.UI.Image _image;
        [SerializeField]
        public GameObject _dragPoint;

        public SortHotelRefrigerator _sortHotelRefrigerator;

        public int ID { get; set; }
        public RefrigeratorThingType Type { get; set; }

        public RectTransform RectTransform => _rectTransform;

        public void Init(SortHotelRefrigerator sortHotelRefrigerator, int id)
        {
            _sortHotelRefrigerator = sortHotelRefrigerator;
            ID = id;
        }
        /// <summary>
        /// Reloads the sprite only when the type changes; a missing sprite hides the object and
        /// returns before the colour step. Refresh calls this only with the thing's current type,
        /// so from there it just reactivates the object and sets its colour.
        /// </summary>
        public void Init(RefrigeratorThingType refrigeratorThingType)
        {
            if (this.Type != refrigeratorThingType)
            {
                Type = refrigeratorThingType;

                var sprite = _sortHotelRefrigerator.GetThingSprite(refrigeratorThingType);

                if (sprite == null)
                {
                    Util.SetActiveObject(this.gameObject, false);

                    return;
                }
                else
                {
                    _image.sprite = sprite;
                }
            }

            Util.SetActiveObject(this.gameObject, true);

            // Sorted things get the same tint that SetDestinationThing gives on a match; all
            // others are white.
            _image.color = !_sortHotelRefrigerator._sortedThings.ContainsKey(ID) ? Color.white : UnityColor.ColorFromHex(0xAFAFAF);
        }


        /// <summary>
        /// Changes only the image colour: fully transparent while dragged, white otherwise.
        /// _dragPoint is not touched here.
        /// </summary>
        public void SetActiveDragPoint(bool isActive)
        {
            _image.color = isActive ? new Color(0f, 0f, 0f, 0f) : Color.white; ;
        }

        #region pointer interface

        public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Ignored while a destination is pending, for a thing already sorted, and for any
            // button but the left one.
            if (_sortHotelRefrigerator._destinationThing != null || _sortHotelRefrigerator._sortedThings.ContainsKey(ID) || eventData.button != UnityEngine.EventSystems.PointerEventData.InputButton.Left) return;

            _sortHotelRefrigerator.StartDrag(this);
        }

        public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Any unsorted thing the pointer enters becomes a candidate; SetDestinationThing
            // itself ignores it when no drag is running.
            if (_sortHotelRefrigerator._destinationThing != null || _sortHotelRefrigerator._sortedThings.ContainsKey(ID)) return;

            _sortHotelRefrigerator.SetDestinationThing(this);
        }

        public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (_sortHotelRefrigerator._destinationThing == null || _sortHotelRefrigerator._destinationThing!= this || eventData.button != UnityEngine.EventSystems.PointerEventData.InputButton.Left) return;
        }
        #endregion
    }

    public partial class SortHotelRefrigerator : MiniGameBase, IRefreshable
    {
        [Space]
        [SerializeField]
        public Dictionary<RefrigeratorThingType, Sprite> _thingSprites;
        [Space]
        [SerializeField]
        public Dictionary<int, HotelRefrigeratorThing> _needToSortThings;
        [SerializeField]
        public Dictionary<int, HotelRefrigeratorThing> _sortedThings;
        [Space]
        [SerializeField]
        public AudioClip _grapAudioClip;
        [SerializeField]
        public AudioClip _putInAudioClip;

        /// <summary>
        /// Anchored position of the dragged thing at drag start, used to put it back.
        /// </summary>
        public Vector3 _draggingThingOriginalPosition;

        public HotelRefrigeratorThing _draggingThing;
        public HotelRefrigeratorThing _destinationThing;

        public override string Name => "SortHotelRefrigerator";
        public override MiniGameType Type => MiniGameType.Normal;
        public override string GuideText => "음료를 올바른 칸으로 드래그 앤 드롭하세요.";

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);
        }

        public Sprite GetThingSprite(RefrigeratorThingType refrigeratorThingType)
        {
            if (!_thingSprites.TryGetValue(refrigeratorThingType, out var thingSprite))
            {
                Cache.LoggerResource.Error($"SortHotelRefrigerator ThingSprites에 {refrigeratorThingType.ToString()}은 포함되어 있지 않습니다.");

                return null;
            }

            return thingSprite;

        }
        public override async UniTask Ready()
        {
            await base.Ready();

            // EndMiniGameProcess is passed as the callback for when the camera finds its aimed
            // spot.
            MiniGameCamera.FindAimedSpot(EndMiniGameProcess);

            ghostAmount++;
        }

        public override void EndMiniGameProcess()
        {
            base.EndMiniGameProcess();

            Animation.Setting = false;

            Sound.UISound.PlayOneShot(SetAudioClip);

            // From here on, a process click only makes the Normal animator node talk.
            process.onClick = MiniGameLogic;

            descriptionText.text = GuideText;

            MiniGameCamera.SettingView(() =>
            {
                MiniGameCamera.ZoomOut();
            });
        }

        public void MiniGameLogic()
        {
            Util.GetNode<AnimatorNode>(AnimatorNodeID.Normal, node => node.Talk(0));
        }

        /// <summary>
        /// Requires _draggingThing to be set. It restores the stored position, turns the image
        /// white again and ends the drag.
        /// </summary>
        public void ResetDraggingThing()
        {
            _draggingThing.RectTransform.anchoredPosition = _draggingThingOriginalPosition;

            _draggingThing.SetActiveDragPoint(false);

            _draggingThing = null;
        }

        public void StartDrag(HotelRefrigeratorThing hotelRefrigeratorThing)
        {
            // A pending destination blocks a new drag.
            if (_destinationThing != null) return;

            _draggingThing = hotelRefrigeratorThing;

            var rectTransform = _draggingThing.RectTransform;

            _draggingThingOriginalPosition = rectTransform.anchoredPosition;

            _draggingThing.SetActiveDragPoint(true);

            Sound.OnLoopSfx(_grapAudioClip);
        }

        public void SetDestinationThing(HotelRefrigeratorThing hotelRefrigeratorThing)
        {
            // Needs an active drag and no destination yet.
            if (_draggingThing == null || _destinationThing != null) return;

            _destinationThing = hotelRefrigeratorThing;

            Sound.OnLoopSfx(null);

            // The pointer entered the dragged thing itself, which counts as a cancel: snap it back
            // and clear both fields.
            if (_draggingThing == _destinationThing)
            {
                ResetDraggingThing();

                _destinationThing = null;
            }
            else
            {
                // Turns the destination's image white.
                _destinationThing.SetActiveDragPoint(false);

                Sound.UISound.PlayOneShot(_putInAudioClip);

                if (_draggingThing.Type == _destinationThing.Type)
                {
                    var draggingThing = _draggingThing;

                    // OnPointerDown rejects sorted things, so the ID is not yet in _sortedThings
                    // and the Add below does not hit a duplicate.
                    _needToSortThings.Remove(draggingThing.ID);

                    Util.SetActiveObject(draggingThing._dragPoint, false);
                    draggingThing._image.color = UnityColor.ColorFromHex(0xAFAFAF);

                    _sortedThings.Add(draggingThing.ID, draggingThing);

                    _draggingThing = null;
                    _destinationThing = null;

                    CheckClear();
                }
                else
                {
                    // Kept in locals because ResetDraggingThing nulls _draggingThing and moves it
                    // back to its start before the animation reads positions.
                    var draggingThing = _draggingThing;
                    var destinationThing = _destinationThing;
                    var draggingThingOriginalPosition = _draggingThingOriginalPosition;

                    ResetDraggingThing();
                    _destinationThing = null;

                    int tempDraggingThingID = draggingThing.ID, tempDestinationThingID = destinationThing.ID;

                    var draggingThingRect = draggingThing.RectTransform;
                    var destinationThingRect = destinationThing.RectTransform;
                    var destinationThingOriginalPosition = destinationThingRect.anchoredPosition;

                    // The two things trade places over 0.5 s, pause for 0.5 s, then return over
                    // 0.5 s, 1.5 s in all. For example, a thing from (0, 0) dropped on one at
                    // (100, 0) moves to (100, 0) while the other moves to (0, 0), and then both
                    // come back.
                    var sequnce = DOTween.Sequence();

                    var draggingThingMoveTween = draggingThingRect.DOAnchorPos(destinationThingRect.anchoredPosition, 0.5f);
                    var destinationThingMoveTween = destinationThingRect.DOAnchorPos(draggingThingOriginalPosition, 0.5f);

                    sequnce.Join(draggingThingMoveTween);
                    sequnce.Join(destinationThingMoveTween);

                    sequnce.AppendInterval(0.5f);

                    sequnce.Append(draggingThingRect.DOAnchorPos(draggingThingOriginalPosition, 0.5f));
                    sequnce.Join(destinationThingRect.DOAnchorPos(destinationThingOriginalPosition, 0.5f));

                    sequnce.Append(DOVirtual.DelayedCall(0f, () =>
                    {
                        // both went back to their own places: the entries stay as they are
                    }));

                    sequnce.Play();
                }
            }
        }


        public bool Refresh()
        {
            // Cleared first so Add does not hit duplicate keys on a later Refresh.
            _thingSprites!.Clear();

            // Every enum value gets an entry from the sprite cache, keyed by its name.
            foreach (RefrigeratorThingType type in Enum.GetValues(typeof(RefrigeratorThingType)))
            {
                var sprite = Cache.Sprite[SpriteUIID.MiniGame_SortHotelRefrigerator][type.ToString()];
                _thingSprites.Add(type, sprite);

                foreach (var thing in _needToSortThings!.Values)
                {
                    if (thing.Type != type) continue;
                    
                    thing.Init(type);
                }
            }

            // True when the Type of every unsorted thing has an entry; an empty _needToSortThings
            // gives true.
            return _needToSortThings!.All(keyValue => _thingSprites!.ContainsKey(keyValue.Value.Type));
        }
    }
}
