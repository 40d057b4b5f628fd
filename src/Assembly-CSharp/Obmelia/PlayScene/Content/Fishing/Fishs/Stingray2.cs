/*
 * Returns the FishData assigned to this component through the Fish override.
 */
using System.Numerics;
using UnityEngine;

namespace Obmelia.PlayScene.Content.Fishing
{
    public class Stingray2 : Fish
    {
        public FishData _fishData;
        public override FishData FishData => _fishData;
    }
}
