/*
 * A scene event that, on activation, hides the beach, rabbit, player and room objects along with a
 * set of refresh objects; Deactivate only re-enables the refresh objects. In normal play, Play
 * steps through waits on text progress, a BGM fade and swapping the lure figure for the beach
 * background. It runs scenario blocks "5", "7", "13" and "17" of "MioFindRabbit3", mostly raced
 * against the VHS effect. Before jumping to block "20", it moves the camera behind a black fade.
 * Gallery mode only shows the rabbit and the beach.
 */
using ADV;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Spine;
using Spine.Unity.AttachmentTools;
using System;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class MioFindRabbit3 : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventBeach;
        [SerializeField] public GameObject _eventBeachBG;
        [SerializeField] public GameObject _lurePlayer;
        [SerializeField] public GameObject _peekRabbit;
        [SerializeField] public GameObject _comeOutRabbit;
        [SerializeField] public GameObject _hugRabbitPlayer;
        [SerializeField, Space] public AudioClip _mioRoomBGM;
        [SerializeField] public GameObject _eventMioRoom;
        [SerializeField] public GameObject _eventMioRoomBG;
        [SerializeField, Space] public GameObject[] _timelyRefreshes;



        public override bool CanSet => true;
        public override void Init(EventID eventID)
        {
        }

        public override bool Activate()
        {
            base.Activate();
            _eventBeach.SetActive(false);
            _eventBeachBG.SetActive(false);
            _lurePlayer.SetActive(false);
            _hugRabbitPlayer.SetActive(false);
            _peekRabbit.SetActive(false);
            _comeOutRabbit.SetActive(false);

            _eventMioRoom.SetActive(false);
            _eventMioRoomBG.SetActive(false);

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
                // Continues when the text displayer's Progress changes or after 2 seconds,
                // whichever comes first.
                await UniTask.WhenAny(UniTask.WaitUntilValueChanged(ADV_Main.Instance.ADVText._textDisplayer, item => item.Progress), UniTask.Delay(2000, cancellationToken: C_DESTROY_TOKEN));
                // The 3 s fade-out is not awaited; it runs alongside the following steps and is
                // cancelled with the destroy token.
                BGM.FadeOut(3f).AttachExternalCancellation(C_DESTROY_TOKEN).Forget();

                await EventTools.Wait(1);
                GameObject obj = _lurePlayer;
                Mio.Toward(Direct.Left);
                _Sequence.Kill();
                await UniTask.WhenAll(obj.kariDisappeared3dAsync(), _eventBeachBG.kariRestore3dAsync());

                // Continues as soon as either the VHS effect or block "5" finishes, while the
                // other keeps running.
                await UniTask.WhenAny(VhsEffect.PlayAsync(),
                    ADV_Main.Instance.AdvPlay("MioFindRabbit3", "5", ADV_Main.Instance.InitSet, C_DESTROY_TOKEN));

                await UniTask.WhenAll(_hugRabbitPlayer.Restore2DAsync(), _eventBeach.kariDisappeared3dAsync());

                await UniTask.WhenAny(UniTask.WaitUntilValueChanged(ADV_Main.Instance.ADVText._textDisplayer, item => item.Progress), UniTask.Delay(2000, cancellationToken: C_DESTROY_TOKEN));
                await ADV_Main.Instance.AdvPlay("MioFindRabbit3", "7", ADV_Main.Instance.InitSet, C_DESTROY_TOKEN);

                // Both restores run in the background; cancellation exceptions are suppressed so
                // Forget does not report them.
                _eventBeachBG.restore3dAsync().SuppressCancellationThrow().Forget();
                _eventBeach.restore3dAsync().SuppressCancellationThrow().Forget();
                await UniTask.WhenAny(UniTask.WaitUntilValueChanged(ADV_Main.Instance.ADVText._textDisplayer, item => item.Progress), UniTask.Delay(2000, cancellationToken: C_DESTROY_TOKEN));

                await UniTask.WhenAny(VhsEffect.PlayAsync(),
                    ADV_Main.Instance.AdvPlay("MioFindRabbit3", "13", ADV_Main.Instance.InitSet, C_DESTROY_TOKEN));

                await UniTask.Yield();

                // The lambda is invoked immediately to produce a task: the room fades in while the
                // screen goes black, the camera target moves to (12, 2), and the screen clears.
                // All of this is raced against the VHS effect.
                await UniTask.WhenAny(
                    UniTask.WhenAll(
                        _eventMioRoom.kariRestore3dAsync(),
                        _eventMioRoomBG.kariRestore3dAsync(),
                        ((Func<UniTask>)(async () =>
                        {
                            await CameraFade.BlackAnime();
                            ADV.Manager.Instance.CameraController.Target.SetPos(x: 12, y: 2f);
                            await CameraFade.ClearAnime();
                        }))()),
                VhsEffect.PlayAsync());

                // Continues when the first of the four tasks finishes.
                await UniTask.WhenAny(VhsEffect.PlayAsync(),
                        ADV_Main.Instance.AdvPlay("MioFindRabbit3", "17", ADV_Main.Instance.InitSet, C_DESTROY_TOKEN),
                        _eventBeachBG.restore3dAsync(),
                        _eventBeach.restore3dAsync());

                ADV_Main.Instance.GoTo("MioFindRabbit3", "20");
                Mio.Toward(Direct.Right);
                await VhsEffect.PlayAsync();
            }
            else
            {
                // The rabbit fade is started without waiting, and the beach objects are enabled at
                // once.
                this._comeOutRabbit.Appear2DAsync().Forget();
                _eventBeach.SetActive(true);
                _eventBeachBG.SetActive(true);
            }
        }

        /// <summary>
        /// Fades Mio and the room background in together over 1 s, wrapped in an immediately
        /// invoked lambda.
        /// </summary>
        public async UniTask ShowMioRoomAsync()
        {
            await ((Func<UniTask>)(async () =>
            {
                var mio = Mio.MioObj;
                await UniTask.WhenAll(Mio.Restore(1f), _eventMioRoomBG.Restore3DAsync(1f));
            }))();
        }
        /// <summary>
        /// Fades Mio and the room background out together over 1 s.
        /// </summary>
        public async UniTask HideMioRoomAsync()
        {
            await UniTask.WhenAll(Mio.Disappear(1f), _eventMioRoomBG.Disappear3DAsync(1f));
        }
        public static async UniTask PrepareMioRoomAsync()
        {
        }
    }
}
