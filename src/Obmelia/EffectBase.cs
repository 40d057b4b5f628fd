/*
 * Base for scene effects: subclasses report their length and looping, play at a position and stop.
 */
using UnityEngine;

namespace Obmelia
{
    public abstract class EffectBase : MonoBehaviour
    {
        public abstract float Duration { get; }
        public abstract bool IsLoop { get; }

        public abstract void PlayEffect(Vector3 position);
        public abstract void StopEffect();
    }
}
