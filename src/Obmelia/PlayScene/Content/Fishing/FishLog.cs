using System;

namespace Obmelia.PlayScene.Content.Fishing
{
    // One fish-book record: whether the fish was caught, its record length and weight, and when it was first caught.
    public class FishLog
    {
        public FishID fishID;
        public bool isCaught;
        /// <summary>
        /// Set only when a catch is logged in the Catch or Fight state, or on the first record.
        /// </summary>
        public bool hasCaughtAny;
        public float maxLength;
        public float maxWeight;
        /// <summary>
        /// Set only when the record is first added.
        /// </summary>
        public DateTime dateTime;
    }
}
