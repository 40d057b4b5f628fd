/*
 * Runs the same drag-and-drop sorting flow for RefrigeratorThing objects, sharing state through
 * _draggingThing and _destinationThing with the same gating. Init calls Refresh at once, so the
 * sprite table is filled from the start. StartDrag shows a separate drag point placed at the
 * thing's position converted to root space. A match snaps the dragged thing onto the destination's
 * position and calls OnCompleteSetting. The camera's setting-view callback calls AddButtonSetting
 * on each thing that is still unsorted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.SortRefrigerator
{
    public partial class SortRefrigerator : MiniGameBase, IRefreshable
    {
        [Space]
        [SerializeField]
        public Dictionary<RefrigeratorThingType, Sprite> _thingSprites;
        [Space]
        [SerializeField]
        public Dictionary<int, RefrigeratorThing> _needToSortThings;
        [SerializeField]
        public Dictionary<int, RefrigeratorThing> _sortedThings;
        [Space]
        [SerializeField]
        public AudioClip _grapAudioClip;
        [SerializeField]
        public AudioClip _putInAudioClip;

        public Vector3 _draggingThingOriginalPosition;

        public RefrigeratorThing _draggingThing;
        public RefrigeratorThing _destinationThing;

        public override string Name => "SortRefrigerator";
        public override MiniGameType Type => MiniGameType.Normal;
        public override string GuideText => "음료를 올바른 칸으로 드래그 앤 드롭하세요.";
        /// <summary>
        /// True when the Type of each unsorted thing has a sprite; All gives true for an empty
        /// table.
        /// </summary>
        public override bool CanSet => _needToSortThings.All(keyValue => _thingSprites.ContainsKey(keyValue.Value.Type));

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);

            // Refresh fills the sprite table here, before CanSet is read.
            Refresh();
        }

        public Sprite GetThingSprite(RefrigeratorThingType refrigeratorThingType)
        {
            if (!_thingSprites.TryGetValue(refrigeratorThingType, out var thingSprite))
            {
                Cache.LoggerResource.Error($"SortRefrigerator ThingSprites에 {refrigeratorThingType.ToString()}은 포함되어 있지 않습니다.");

                return null;
            }

            return thingSprite;
        }

        public override async UniTask Ready()
        {
            await base.Ready();

            MiniGameCamera.FindAimedSpot(EndMiniGameProcess);

            ghostAmount++;
        }

        public override void EndMiniGameProcess()
        {
            base.EndMiniGameProcess();

            Animation.Setting = false;

            Sound.UISound.PlayOneShot(SetAudioClip);

            process.onClick = MiniGameLogic;

            descriptionText.text = GuideText;

            MiniGameCamera.SettingView(() =>
            {
                // Runs once the setting view is ready; things already moved to _sortedThings are
                // not included.
                foreach (var thing in _needToSortThings)
                {
                    thing.Value.AddButtonSetting();
                }

                MiniGameCamera.ZoomOut();
            });
        }

        public void MiniGameLogic()
        {
            Util.GetNode<AnimatorNode>(AnimatorNodeID.Normal, node => node.Talk(0));
        }

        public void ResetDraggingThing()
        {
            var dragPoint = _draggingThing._dragPoint;
            var rectTransform = _draggingThing.RectTransform;

            rectTransform.anchoredPosition = _draggingThingOriginalPosition;

            // Recentred and hidden so the next StartDrag starts from a known state.
            dragPoint.transform.localPosition = Vector3.zero;
            dragPoint.SetActive(false);

            _draggingThing.SetActiveDragPoint(false);

            _draggingThing = null;
        }

        public void StartDrag(RefrigeratorThing refrigeratorThing)
        {
            if (_destinationThing != null) return;

            _draggingThing = refrigeratorThing;

            var dragPoint = _draggingThing._dragPoint;
            var rectTransform = _draggingThing.RectTransform;

            _draggingThingOriginalPosition = rectTransform.anchoredPosition;

            dragPoint.SetActive(true);
            // Moved onto the thing using MainCamera.WorldPointToRootSpace.
            dragPoint.transform.position = MainCamera.WorldPointToRootSpace(rectTransform);

            _draggingThing.SetActiveDragPoint(true);

            Sound.OnLoopSfx(_grapAudioClip);
        }

        public void SetDestinationThing(RefrigeratorThing refrigeratorThing)
        {
            if (_draggingThing == null || _destinationThing != null) return;

            _destinationThing = refrigeratorThing;

            Sound.OnLoopSfx(null);

            if (_draggingThing == _destinationThing)
            {
                ResetDraggingThing();

                _destinationThing = null;
            }
            else
            {
                _destinationThing.SetActiveDragPoint(false);

                Sound.UISound.PlayOneShot(_putInAudioClip);

                if (_draggingThing.Type == _destinationThing.Type)
                {
                    var draggingThing = _draggingThing;

                    // Moves the entry from one table to the other; _sortedThings.Add throws if the
                    // ID is already there.
                    _needToSortThings.Remove(draggingThing.ID);

                    draggingThing._dragPoint.SetActive(false);
                    // The dragged thing stays on the destination's anchored position instead of
                    // returning to its start.
                    draggingThing.RectTransform.anchoredPosition = _destinationThing.RectTransform.anchoredPosition;

                    draggingThing.OnCompleteSetting();

                    _sortedThings.Add(draggingThing.ID, draggingThing);

                    _draggingThing = null;
                    _destinationThing = null;

                    // Both fields are cleared before CheckClear runs.
                    CheckClear();
                }
                else
                {
                    var draggingThing = _draggingThing;
                    var destinationThing = _destinationThing;
                    // These locals survive ResetDraggingThing, which nulls _draggingThing and
                    // snaps it back first.
                    var draggingThingOriginalPosition = _draggingThingOriginalPosition;

                    ResetDraggingThing();
                    _destinationThing = null;

                    int tempDraggingThingID = draggingThing.ID, tempDestinationThingID = destinationThing.ID;

                    var draggingThingRect = draggingThing.RectTransform;
                    var destinationThingRect = destinationThing.RectTransform;
                    var destinationThingOriginalPosition = destinationThingRect.anchoredPosition;

                    // A 1.5 s swap and return: 0.5 s to trade places, a 0.5 s pause, then 0.5 s
                    // back.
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
            // Cleared so that running Refresh again does not make Add throw on an existing type.
            _thingSprites!.Clear();

            foreach (RefrigeratorThingType type in Enum.GetValues(typeof(RefrigeratorThingType)))
            {
                var sprite = Cache.Sprite[SpriteUIID.MiniGame_SortRefrigerator][type.ToString()];
                _thingSprites.Add(type, sprite);

                // Only things whose Type equals this type are re-initialised with it.
                foreach (var thing in _needToSortThings!.Values)
                {
                    if (thing.Type != type) continue;
                    
                    thing.Init(type);
                }
            }

            return CanSet;
        }
    }
}
