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

        public void InitGeneralVFX() { }

        public async void PlayGeneralVFX(GeneralVFX generalVFX, Vector3 position)
        {
            var newEffect = generalEffectPools[generalVFX].GetObject();

            newEffect.PlayEffect(position);

            if (newEffect.IsLoop == false)
            {
                await Task.Delay(TimeSpan.FromSeconds(newEffect.Duration), this.GetCancellationTokenOnDestroy());

                generalEffectPools[generalVFX].ReturnObject(newEffect);
            }
        }
    }
}
