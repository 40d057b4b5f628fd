/*
 * A kitchen event that hides the kitchen, both Mio figures and the refresh objects on activation;
 * Deactivate re-enables only the refresh objects. In normal play, Play waits 2 s, stops the BGM
 * and fades in the smiling Mio with the kitchen. It then runs scenario block "5" and swaps to the
 * relaxed Mio. Gallery mode enables the smiling Mio and the kitchen directly, without fades.
 */
using ADV;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class MioKitchenBugEnd : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventKitchen;
        [SerializeField] public GameObject _relaxedMio;
        [SerializeField] public GameObject _smileMio;
        [SerializeField, Space] public GameObject[] _timelyRefreshes;
        public override bool CanSet => true;
        public override void Init(EventID eventID)
        {
        }

        public override bool Activate()
        {
            base.Activate();
            _eventKitchen.SetActive(false);
            _relaxedMio.SetActive(false);
            _smileMio.SetActive(false);
            _timelyRefreshes.ForEach(item => item.SetActive(false));
            return true;
        }

        public override bool Deactivate()
        {
            _timelyRefreshes.ForEach(item => item.SetActive(true));
            return base.Deactivate();
        }

        public override async UniTask Play(bool isGallery)
        {
            if (!isGallery)
            {
                await UniTask.Delay(2000, cancellationToken: C_DESTROY_TOKEN);
                // Not awaited, so the smiling Mio starts appearing while the music is being
                // stopped.
                BGM.Stop(2f);
                await ShowSmileMioAsync();
                await ADV_Main.Instance.AdvPlay("MioKitchenBugEnd", "5", ADV_Main.Instance.InitSet, C_DESTROY_TOKEN);
                await ShowRelaxedMioAsync();
            }
            else
            {
                _smileMio.SetActive(true);
                _eventKitchen.SetActive(true);
            }
        }

        /// <summary>
        /// The smile fade is not awaited; the method waits only on the kitchen fade, which uses the
        /// same 0.33 s duration.
        /// </summary>
        public async UniTask ShowSmileMioAsync()
        {
            var mio = Mio.MioObj;
            _smileMio.Restore2DAsync(0.33f).Forget();
            await _eventKitchen.kariRestore3dAsync(0.33f);
        }

        /// <summary>
        /// Waits for the smiling Mio and the kitchen to fade out before the relaxed Mio fades in.
        /// That last fade is not awaited, so Play returns as it starts.
        /// </summary>
        public async UniTask ShowRelaxedMioAsync()
        {
            await UniTask.WhenAll(
                _smileMio.Disappear2DAsync(0.33f),
                _eventKitchen.kariDisappeared3dAsync(0.33f));
            this._relaxedMio.Restore2DAsync(0.33f).Forget();
        }

        /// <summary>
        /// Starts the VHS effect and returns without waiting for it.
        /// </summary>
        public static async UniTask PlayVhsEffectAsync()
        {
            VhsEffect.PlayAsync().Forget();
        }
    }
}
