/*
 * A ParticleEffect for UI. It first places its RectTransform field at the position, then lets the
 * base move and play it.
 */
using UnityEngine;

namespace Obmelia
{
    [RequireComponent(typeof(RectTransform))]
    public class UIParticleEffect : ParticleEffect
    {
        [SerializeField] RectTransform rectTransform;

        public override void PlayEffect(Vector3 position)
        {
            rectTransform.position = position;
            base.PlayEffect(position);
        }
    }
}
