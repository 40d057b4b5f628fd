/*
 * Pools general visual effects and plays them at world positions, and offers timed helpers that
 * switch plain game objects on. InitGeneralVFX turns the inspector table _generalVfxs into
 * generalEffectPools, which PlayGeneralVFX then draws from. A non-looping effect goes back to its
 * pool after its Duration, but nothing here returns a looping one.
 */
using Cysharp.Threading.Tasks;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Obmelia
{
    public class EffectManager : OdinSingleton<EffectManager>
    {
        [SerializeField] Camera _effectCamera;
        [SerializeField] Transform _effectParent;
        [SerializeField] RectTransform _uiEffectParent;
        [SerializeField] Dictionary<GeneralVFX, EffectBase> _generalVfxs;

        public readonly Dictionary<GeneralVFX, ObjectPool<EffectBase>> generalEffectPools = new();

        public void Init() => InitGeneralVFX();

        public static EffectManager I => Instance;
        public static EffectManager Inst => Instance;

        // One pool per general effect, filled from the effect table
        public void InitGeneralVFX()
        {
            if (_generalVfxs == null) return;
            foreach (var pair in _generalVfxs)
            {
                // Keys that already have a pool are skipped, so calling this again, as the return
                // to title does, keeps existing pools and their objects.
                if (generalEffectPools.ContainsKey(pair.Key)) continue;
                var pool = new ObjectPool<EffectBase>();
                // One transform is the parent of both active and idle effect objects.
                pool.Init(pair.Value, _effectParent, _effectParent);
                generalEffectPools[pair.Key] = pool;
            }
        }

        public async void PlayGeneralVFX(GeneralVFX generalVFX, Vector3 position)
        {
            // The dictionary indexer throws if InitGeneralVFX has not made a pool for this key.
            var newEffect = generalEffectPools[generalVFX].GetObject();

            newEffect.PlayEffect(position);

            if (newEffect.IsLoop == false)
            {
                // The wait ends with a cancellation when this manager is destroyed, and then the
                // return below does not run.
                await UniTask.Delay(TimeSpan.FromSeconds(newEffect.Duration), cancellationToken: this.GetCancellationTokenOnDestroy());

                generalEffectPools[generalVFX].ReturnObject(newEffect);
            }
        }

        // An effect object flashed count times, interval apart, after a delay; the callback runs after the hold
        public async void PlayEffectSequence(GameObject effect, float delay, float interval, int count, float hold, Action onComplete)
        {
            await UniTask.Delay(TimeSpan.FromSeconds(delay));
            // Example: delay 0.5, interval 0.2, count 3 and hold 1 give three flashes and the
            // callback at about 2.1 s. With count 0 the object is never touched, and only delay
            // plus hold pass.
            for (int i = 0; i < count; i++)
            {
                // Switching it off first makes each pass a fresh enable, even when the object is
                // already active.
                effect.SetActive(false);
                effect.SetActive(true);
                await UniTask.Delay(TimeSpan.FromSeconds(interval));
            }
            await UniTask.Delay(TimeSpan.FromSeconds(hold));
            onComplete?.Invoke();
        }

        public async void PlayEffectDelayed(GameObject effect, float delay, Action onComplete)
        {
            await UniTask.Delay(TimeSpan.FromSeconds(delay));
            effect.SetActive(true);
            onComplete?.Invoke();
        }
    }
}
