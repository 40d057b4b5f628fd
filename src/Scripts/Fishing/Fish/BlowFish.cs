/*
 * A fish whose FishData is whatever has been assigned to _fishData.
 */
using UnityEngine;

namespace Obmelia.PlayScene.Content.Fishing
{
    /// <summary>
    /// 河豚
    /// </summary>
    public class BlowFish : Fish
    {
        public FishData _fishData;

        public override FishData FishData => _fishData;
    }
}
