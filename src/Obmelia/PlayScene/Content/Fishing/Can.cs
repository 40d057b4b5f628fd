/*
 * Satisfies the abstract FishData property with a serialized field; the movement comes from Fish.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;

namespace Obmelia.PlayScene.Content.Fishing
{
    public class Can : Fish
    {
        public FishData _fishData;
        public override FishData FishData => _fishData;
    }
}
