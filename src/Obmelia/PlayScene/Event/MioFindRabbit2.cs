/*
 * A scene event that shows a beach object on activation and hides a set of other objects, then
 * switches both back on deactivation. In normal play, Play waits on a click, runs scenario blocks
 * of "MioFindRabbit2" and stops the BGM. It then fades in the background and beach and starts the
 * walk tween without awaiting it. After a further block and a delay, it waits until no input is
 * dragged or touched before the last block. In gallery mode it restores Mio and the background,
 * lays the beach out at fixed values, starts the fainting routine and plays the VHS effect.
 */
using ADV;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System;
using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    public class MioFindRabbit2 : MonoBehaviourEventBase
    {
        [SerializeField] public GameObject _eventBeach;
        /// <summary>
        /// Switched off while the event is active and switched back on in Deactivate.
        /// </summary>
        [SerializeField, Space] public GameObject[] _timelyRefreshes;
        /// <summary>
        /// Built from a Vector2, so the z component is 0.
        /// </summary>
        public readonly Vector3 PlayerSpotPosition = new Vector2(2, -5);
        public readonly Vector3 CaveSpotPosition = new Vector2(7, -6);
        public Sequence _sequence;
        public override bool CanSet => true;
        public override void Init(EventID eventID)
        {
        }

        public override bool Activate()
        {
            // The base result is ignored; this override returns true regardless.
            base.Activate();
            _eventBeach.SetActive(true);
            _timelyRefreshes.ForEach(item => item.SetActive(false));
            return true;
        }

        public override bool Deactivate()
        {
            _eventBeach.SetActive(false);
            _timelyRefreshes.ForEach(item => item.SetActive(true));
            // Undoes Activate's toggles first, then returns whatever the base Deactivate returns.
            return base.Deactivate();
        }

        public override async UniTask Play(bool isGallery)
        {
            if (!isGallery)
            {
                var manager = ADV.Manager.Instance;
                await manager.Raycaster.ClickableAsync(1f, C_DESTROY_TOKEN);
                await ADV_Main.Instance.AdvPlay("MioFindRabbit2", "1", ADV_Main.Instance.InitSet, C_DESTROY_TOKEN);
                this.CancelActionTop();
                await BGM.Stop(2, C_DESTROY_TOKEN);
                // Awaited so the beach has fully faded in before the walk tween starts;
                // PlayWalkToBeach returns at once, so block "4" runs while the tween plays.
                await ShowBeachAsync();
                PlayWalkToBeach();
                await ADV_Main.Instance.AdvPlay("MioFindRabbit2", "4", ADV_Main.Instance.InitSet, C_DESTROY_TOKEN);
                await UniTask.Delay(1500, cancellationToken: C_DESTROY_TOKEN);
                // Polled each frame: isEnd starts true and any input with _isDraged or _isTouched
                // set makes it false, so the wait ends on the first frame with no drag or touch on
                // any input, and at once if Inputs is empty.
                await UniTask.WaitUntil(() =>
                {
                    bool isEnd = true;
                    manager.Inputs.ForEach(item =>
                    {
                        if (item._isDraged || item._isTouched)
                        {
                            isEnd = false;
                        }
                    });
                    return isEnd;
                }, cancellationToken: C_DESTROY_TOKEN);
                await ADV_Main.Instance.AdvPlay("MioFindRabbit2", "5", ADV_Main.Instance.InitSet, C_DESTROY_TOKEN);
            }
            else
            {
                Mio.Restore(0.5f);
                this.Data.BG.SetActive(true);
                Mio.Restore();
                SetBeachGalleryLayout();
                // Not awaited, so the fainting motion and the VHS effect run at the same time.
                FaintAsync();
                await PlayVhsEffectAsync();
                await UniTask.Delay(1000);
            }
        }

        /// <summary>
        /// Fades in Data.BG and the first child of _eventBeach together over 0.5 s and completes
        /// when both finish.
        /// </summary>
        public async UniTask ShowBeachAsync()
        {
            await UniTask.WhenAll(
                this.Data.BG.Restore2DAsync(0.5F),
                this._eventBeach.transform.GetChild(0).gameObject.Restore2DAsync(0.5f));
        }

        /// <summary>
        /// Fades out only the first child; _eventBeach itself stays active.
        /// </summary>
        public async UniTask HideBeachAsync()
        {
            await this._eventBeach.transform.GetChild(0).gameObject.Disappear2DAsync(0.5f);
        }

        /// <summary>
        /// Returns a new, empty DOTween sequence with no tweens added.
        /// </summary>
        public Sequence CreateIntroSequence()
        {
            return DOTween.Sequence();
        }

        public void PlayWalkToBeach()
        {
            var mio = Mio.MioObj;
            var seq = DOTween.Sequence();
            // The first child of _eventBeach is treated as the beach background here and in the
            // other beach methods, so _eventBeach must have at least one child.
            var beachBG = this._eventBeach.transform.GetChild(0).gameObject;
            var handler = new Handler();
            // Flips Mio's scale to -1 and places it at x 10. It then awaits both the stop-walk
            // tween and scenario block "3" before calling Execute on the same handler.
            handler.Willexecute += async () =>
            {
                mio.MoveBehind();
                mio.gameObject.SetScale(-1);
                mio.gameObject.SetPosX(10f);
                await UniTask.WhenAll(mio.StopWalk().WaitUntilComplete(),
                    ADV_Main.Instance.AdvPlayNoWait("MioFindRabbit2", "3", ADV_Main.Instance.InitSet, C_DESTROY_TOKEN));
                handler.Execute();
            };
            // Mio moves to local x 2 over 3.5 s while the beach background slides 3.5 units left
            // after a 1.5 s delay. StopWalk is appended after the inserted tweens, and at 4.0 s
            // the callback calls handler.Execute.
            seq.Insert(0, mio.transform.DOLocalMoveX(0.0f + 2f, 3.5f))
                .Insert(0, beachBG.transform.DOLocalMoveX(beachBG.transform.localPosition.x - 3.5f, 3.5f).SetDelay(1.5F))
                .Append(mio.StopWalk())
                .InsertCallback(4.0f, handler.Execute).Play();
        }

        /// <summary>
        /// Yields one frame first, then waits until every input has a positive _Direction.x or the
        /// "Horizontal" axis is positive.
        /// </summary>
        public async UniTask WaitForRightInputAsync()
        {
            var manager = ADV.Manager.Instance;
            var mio = Mio.MioObj;
            await UniTask.Yield();
            await UniTask.WaitUntil(() =>
            {
                bool isEnd = true;
                manager.Inputs.ForEach(item =>
                {
                    // The axis check is the same for every item, so a positive axis satisfies all
                    // inputs at once; with inputs at x 0.3 and -0.1 and axis 0, the result is
                    // false.
                    isEnd &= (item._Direction.x > 0 || Input.GetAxis("Horizontal") > 0);
                });
                return isEnd;
            }, cancellationToken: C_DESTROY_TOKEN);
        }

        public Sequence CreateOutroSequence()
        {
            return DOTween.Sequence();
        }

        /// <summary>
        /// Gallery placement: scales the beach background to 1.34, sets its world position, and
        /// moves Data.BG to z -3 while keeping its x and y.
        /// </summary>
        public void SetBeachGalleryLayout()
        {
            var beachBG = this._eventBeach.transform.GetChild(0).gameObject;
            beachBG.SetScale(1.34f);
            beachBG.transform.position = new Vector3(3.115f, -4.207f, -10);
            this.Data.BG.transform.position = this.Data.BG.transform.position.setZ(-3);
        }

        /// <summary>
        /// Waits for the fainting motion, then records BGM 30001 in the current data, map storage
        /// and EventREC, and sets the MioFindRabbit EventIndex to 2.
        /// </summary>
        public async UniTask FaintAsync()
        {
            var mio = Mio.MioObj;
            await UniTask.WhenAll(mio.FaintingMotion(C_DESTROY_TOKEN));
            this.Data.CurrentBGM = 30001;
            // The music is played only while the IsCompleted_MioFindRabbit2 flag is not set; the
            // BGM ID is stored either way.
            if (!ObmeliaTsumiStorageData.Data.EventContent.GetFlag((int)EventID.IsCompleted_MioFindRabbit2))
            {
                BGM.Play(30001, 0, true, "MusicCollect");
            }
            ObmeliaTsumiStorageData.Data.MapStorageData.BGMID = 30001;
            ObmeliaTsumiStorageData.Data.Flag1.EventREC.CurrentBGM = 30001;
            ObmeliaTsumiStorageData.Data.MemberList.MioFindRabbit.EventIndex = 2;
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
