/*
 * Handles releasing a picture. The dragged picture is hung when play is allowed and the first slot
 * hit accepts it and matches it; otherwise it is sent back. Hung ids go into a set, so the same
 * picture counts once. The game clears when the set reaches the number of pictures. ResetForPlay
 * maps each slot to itself, then returns every picture to its first recorded parent and position
 * and shows it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.HangFrame
{
    // Drag each picture onto the hook that shows it; all pictures hung clears the game
    public partial class HangFrame
    {
        public readonly HashSet<int> HungFrameIDs = new();
        public readonly Dictionary<int, Transform> OriginalFrameParents = new();

        public void DropFrame(FrameToHang frame)
        {
            if (_draggingFrame != frame) return;
            var slots = Interactable ? GetHitFrameSlots() : null;
            var entries = new UIentries { frameSlots = slots };
            if (HasFrameSlots(ref entries) && IsHangableSlot(slots[0]) && IsMatchingSlot(slots[0]))
            {
                HangDraggingFrame(ref entries);
                HungFrameIDs.Add(frame.ID);
                _draggingFrame = null;
                // With three pictures, the third distinct id hung clears the game.
                if (HungFrameIDs.Count >= _frames.Count) ClearMiniGame();
            }
            else ResetDraggingFrame();
        }

        public override void ResetForPlay()
        {
            HangedFrames.Clear();
            foreach (var slot in _frameSlots.Keys) HangedFrames[slot] = slot;
            HungFrameIDs.Clear();
            foreach (var pair in _frames)
            {
                // The parent is recorded only on the first reset, so later resets return pictures
                // to where they started rather than to the hook they were hung on.
                if (!OriginalFrameParents.ContainsKey(pair.Key)) OriginalFrameParents[pair.Key] = pair.Value.transform.parent;
                pair.Value.transform.SetParent(OriginalFrameParents[pair.Key], false);
                pair.Value.RectTransform.anchoredPosition = OriginalDraggingFramePositions[pair.Key];
                pair.Value.gameObject.SetActive(true);
            }
            _draggingFrame = null;
        }
    }

    public partial class FrameToHang : IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData) => _hangFrame.DropFrame(this);
    }
}
