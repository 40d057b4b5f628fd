/*
 * Runs a swap puzzle in which each PuzzleSlot has a fixed target ID and a current image, and the
 * puzzle is solved when every slot's current image equals its ID. Init hands each slot this puzzle
 * and its key from _slots. After that, clicks on the slots drive the only shared state,
 * _toSwapSlot. The first click selects a slot, a second click on another slot exchanges the two
 * images, and Refresh re-checks the arrangement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.AssemblePuzzle
{
    public partial class AssemblePuzzle : MiniGameBase, IRefreshable
    {
        /// <summary>
        /// GetSlotSprite indexes this dictionary directly, so an image ID with no entry throws
        /// KeyNotFoundException.
        /// </summary>
        [Space][SerializeField] public Dictionary<SlotImageID, Sprite> _slotSprites;
        [Space][SerializeField] public Dictionary<SlotImageID, PuzzleSlot> _slots;
        
        [Space] [SerializeField] public AudioClip _grapAudioClip;
        [SerializeField] public AudioClip _putInAudioClip;

        public override string Name => "Asssemble Puzzle";
        public override MiniGameType Type => MiniGameType.AssemblePuzzle;
        public override string GuideText => "Assemble the flower puzzle pieces in the right order";
        public override bool CanSet => true;

        /// <summary>
        /// Holds the first clicked slot between the two clicks of a swap, and null means nothing is
        /// selected; UnselectSwapSlot and Swap both dereference it.
        /// </summary>
        public PuzzleSlot _toSwapSlot;

        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);

            foreach (var slot in _slots)
            {
                // Each slot starts out showing its own target image, so right after Init every
                // slot matches.
                slot.Value.Init(this, slot.Key);
            }
        }

        public Sprite GetSlotSprite(SlotImageID slotImageId)
        {
            return _slotSprites[slotImageId];
        }

        public override void EndMiniGameProcess()
        {
            base.EndMiniGameProcess();
        }

        public void UnselectSwapSlot()
        {
            _toSwapSlot._image.color = _toSwapSlot._normalColor;
            _toSwapSlot = null;
        }

        public void SelectToSwapSlot(PuzzleSlot puzzleSlot)
        {
            _toSwapSlot = puzzleSlot;
            _toSwapSlot._image.color = _toSwapSlot._selectColor;

            GameManager.Instance.SFXManager.PlaySFXUnimportant(_grapAudioClip);
        }

        public void Swap(PuzzleSlot puzzleSlot)
        {
            (puzzleSlot.CurrentImage, _toSwapSlot.CurrentImage) = (_toSwapSlot.CurrentImage, puzzleSlot.CurrentImage);

            // The selection is cleared only after the exchange, because the exchange reads
            // _toSwapSlot.
            UnselectSwapSlot();

            Refresh();

            GameManager.Instance.SFXManager.PlaySFXUnimportant(_putInAudioClip);
        }

        public bool Refresh()
        {
            // With no slots, All returns true, so an empty puzzle counts as solved.
            return _slots.Values.All(slot => slot.ID == slot.CurrentImage);
        }

        private List<(SlotImageID, SlotImageID)> GetUnMatchedSlot(int count)
        {
            var temp = _slots
                .Where(slot => slot.Value.ID != slot.Value.CurrentImage)
                .Select(slot => (slot.Value.ID, slot.Value.CurrentImage))
                .ToList();

            // A count of -1 returns every mismatched pair; any other count takes the first count
            // pairs, and GetRange throws if fewer exist.
            if (count == -1)
            {
                return temp;
            }

            return temp.GetRange(0, count);
        }
    }
}
