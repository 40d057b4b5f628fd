using DG.Tweening;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // A building on the town map that shakes when its marker is clicked
    public class HitBuilding : MonoBehaviour
    {
        public int HitCount;

        public void Hit()
        {
            HitCount++;
            transform.DOShakePosition(0.3f, 0.1f);
        }
    }
}
