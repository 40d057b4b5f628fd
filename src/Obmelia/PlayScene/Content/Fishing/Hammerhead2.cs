/*
 * Supplies FishData from a serialized field and adds no behavior to Fish.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.Content.Fishing
{
    public class Hammerhead2 : Fish
    {
        public FishData _fishData;
        public override FishData FishData => _fishData;
    }
}
