/*
 * A Fish subclass that only supplies FishData from its serialized field.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;


namespace Obmelia.PlayScene.Content.Fishing
{
    public class FootballFish2 : Fish
    {
        public FishData _fishData;
        public override FishData FishData => _fishData;
    }
}
