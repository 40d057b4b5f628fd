/*
 * Returns its serialized _fishData to satisfy the abstract FishData property.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Content.Fishing
{
    public class ClownFish2 : Fish
    {
        public FishData _fishData;
        public override FishData FishData => _fishData;
    }
}
