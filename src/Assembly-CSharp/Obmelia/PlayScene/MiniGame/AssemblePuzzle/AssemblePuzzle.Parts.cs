using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.AssemblePuzzle
{
    // The pieces start shuffled; swapping them back into the picture clears the game
    public partial class AssemblePuzzle
    {
        [SerializeField] public Material _glowMaterial;

        public override void ResetForPlay()
        {
            var slots = _slots.Values.ToList();
            var images = slots.Select(slot => slot.ID).ToList();
            // rotate the pictures by a random step so that no piece is in place
            int shift = slots.Count > 1 ? Random.Range(1, slots.Count) : 0;
            for (int i = 0; i < slots.Count; i++) slots[i].Init(images[(i + shift) % slots.Count]);
            _toSwapSlot = null;
        }

        public void LateUpdate()
        {
            if (Interactable && !_isEnd && _toSwapSlot == null && Refresh()) ClearMiniGame();
        }
    }
}
