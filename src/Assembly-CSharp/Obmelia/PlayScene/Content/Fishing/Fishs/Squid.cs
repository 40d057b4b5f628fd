/*
 * Returns this component's assigned FishData through the overridden FishData property.
 */
using System.Numerics;
using UnityEngine;

namespace Obmelia.PlayScene.Content.Fishing
{
    public class Squid : Fish
    {
        public FishData _fishData;
        public override FishData FishData => _fishData;
    }
}
