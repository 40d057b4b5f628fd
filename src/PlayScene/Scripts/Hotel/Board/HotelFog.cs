using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene.Board
{
    // The fog over the hotel's main hall; its weight (0..1) is how thick it lies
    public class HotelFog : MonoBehaviour
    {
        public float _weight;

        public Tween DOWeight(float weight, float duration) => DOTween.To(() => _weight, value => _weight = value, weight, duration);
    }
}
