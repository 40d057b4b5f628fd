/*
 * An EffectBase backed by a ParticleSystem. Its main module gives the Duration and loop flag that
 * decide whether and when EffectManager returns it to its pool.
 */
using UnityEngine;

namespace Obmelia
{
    public class ParticleEffect : EffectBase
    {
        [SerializeField] ParticleSystem particleSystem;

        public override float Duration => particleSystem.main.duration;
        public override bool IsLoop => particleSystem.main.loop;

        public override void PlayEffect(Vector3 position)
        {
            transform.position = position;
            particleSystem.Play();
        }

        public override void StopEffect()
        {
            particleSystem.Stop();
        }
    }
}
