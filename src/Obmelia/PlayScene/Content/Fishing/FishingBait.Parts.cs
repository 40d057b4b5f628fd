using UnityEngine;

namespace Obmelia.PlayScene.Content.Fishing
{
    // The bait as the fish see it: the hook point, how long a fish nibbles, and whether it is in the water
    public partial class FishingBait
    {
        public BaitData _baitData = new();
        public bool _isInWater;
        public bool _isCaught;

        /// <summary>
        /// The bait's own position is used when it has no sprite renderer. Bite waits for the fish
        /// to reach this point.
        /// </summary>
        public Vector3 HookPoint => _baitSpriteRenderer != null ? _baitSpriteRenderer.transform.position : transform.position;

        public bool IsInWater() => _isInWater;

        // a fish took the hook: the bait comes out of the water with it
        public void CatchBait()
        {
            // _isCaught stays set until the next ThrowBait clears it.
            _isCaught = true;
            _isInWater = false;
        }

        public class BaitData
        {
            // seconds a fish holds the bait in its mouth before it lets go
            public float LutFIntakeRatio = 1f;
        }
    }
}
