/*
 * Returns the FishData assigned to this component to the Fish base type.
 */
using System.Numerics;
using UnityEngine;

namespace Obmelia.PlayScene.Content.Fishing
{
    public class RockFish : Fish
    {
        public FishData _fishData;
        public override FishData FishData => _fishData;
    }
}
