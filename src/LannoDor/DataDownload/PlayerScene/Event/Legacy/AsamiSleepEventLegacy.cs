/*
 * Runs a sleep event as a touch mini-game driven by sound-group volumes and two canvas-group
 * animations. Play rolls a weighted variant and subscribes handlers to one tracker's static
 * events. It then waits until TouchTerm invokes OnCompleted, and loops fade passes until the touch
 * count plus a random bonus passes nine. It finishes by marking the event ended, filling the
 * slider and handing off to PlayScenario. _touchCount, _isPlaying, _isEnded, _ct and the two
 * sound-group volumes are shared by all handlers, and Init must run before Play so the event
 * objects know their owner.
 */
using Cysharp.Threading.Tasks;
using DarkTonic.MasterAudio;
using DG.Tweening;
using Obmelia.PlayScene;
using Obmelia.PlayScene.Event;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Sirenix.Utilities;
using Spine;
using Spine.Unity;
using Spine.Unity.AttachmentTools;
using Steamworks;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.Video;
using Debug = UnityEngine.Debug;
using Event = UnityEngine.Event;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.Event
{
    /// <summary>
    /// Keeps all touch-phase state in the public fields below, so Play, IncreaseTouchCount and the
    /// tracker event handlers all read and write the same counters.
    /// </summary>
    public class AsamiSleepEvent_1 : SleepEventBase
    {
        /// <summary>
        /// Enabled only while a touch phase is running and disabled again before the closing fade.
        /// </summary>
        [SerializeField] public UnityEngine.UI.GraphicRaycaster[] _raycasters;
        /// <summary>
        /// Each is refreshed every half second by the background loop in Play until _isEnded is
        /// set.
        /// </summary>
        [SerializeField] public TimelyRefresh[] _timelyRefreshes;
        /// <summary>
        /// Each object receives this event in Init so it can reach IncreaseTouchCount and the
        /// shared state.
        /// </summary>
        [SerializeField] public AsamiSleepEvent_1_Object[] _eventObjects;

        [Space]
        [SerializeField] public CanvasGroup _canvasGroup;
        [SerializeField] public CanvasGroup _animation1CanvasGroup;
        [SerializeField] public CanvasGroup _animation2CanvasGroup;
        [SerializeField] public UnityEngine.UI.Slider _slider;

        [Space]
        [SerializeField] public AudioSource _asamiBreatheSource;
        [SerializeField] public AudioClip _heartBeatAudioClip1;
        [SerializeField] public AudioClip _heartBeatAudioClip2;

        /// <summary>
        /// Set once the touch loop and closing fade finish; it stops the refresh loop and makes
        /// IncreaseTouchCount refuse further touches.
        /// </summary>
        public bool _isEnded;
        /// <summary>
        /// True while a touched line is being spoken; PlayDialogue's reset clears it to allow
        /// touching again.
        /// </summary>
        public bool _isPlaying;
        /// <summary>
        /// Progress toward the end threshold of 9; the pass loops and PlayDialogue reset it to zero
        /// when she settles.
        /// </summary>
        public int _touchCount;
        public float _nextTouchEnableTime;

        /// <summary>
        /// Linked to the component's destroy tokens in Play; every wait in the handlers uses it, so
        /// destroying the object stops them.
        /// </summary>
        public CancellationToken _ct;

        /// <summary>
        /// The base initialisation runs first, then each event object is given this instance.
        /// </summary>
        public override void Init(EventID eventID)
        {
            base.Init(eventID);

            _eventObjects.ForEach(eventObject => eventObject.Init(this));
        }

        /// <summary>
        /// Only one variant plays per call: the for loop ends with a break, so its body runs once
        /// whatever playCount is.
        /// </summary>
        public override async UniTask Play(bool isGallery)
        {
            _isEnded = false;
            _touchCount = 0;

            // Weights for variants 0, 1 and 2, summing to 100.
            int[] probabilitys = new int[] { 38, 26, 36 };

            int weightedSum = 0;

            for (int index = 0; index < probabilitys.Length; index++)
                weightedSum += probabilitys[index];

            // Draws an integer from 0 up to but not including the sum.
            int weightedRan = UnityEngine.Random.Range(0, weightedSum);

            int total = 0;
            int randomValue = 0;

            // Adds weights until the running total exceeds the roll. For example, a roll of 50
            // gives 38, then 64, with randomValue at 2; the decrement below turns that into
            // variant 1.
            while (total <= weightedRan)
            {
                total += probabilitys[randomValue];
                randomValue++;
            }

            randomValue--;

            int playCount = randomValue + 1;

            // Cancelling either destroy token cancels _ct and with it every later wait.
            var cts = CancellationTokenSource.CreateLinkedTokenSource(destroyCancellationToken, this.GetCancellationTokenOnDestroy());
            _ct = cts.Token;

            // Fire-and-forget refresh loop; it ends when _isEnded turns true or the token is
            // cancelled, and does nothing if there are no refreshers.
            UniTask.Void(async () => 
            {
                while (!_isEnded && _timelyRefreshes.Length > 0)
                {
                    _timelyRefreshes.ForEach(timelyRefresh => timelyRefresh.RefreshTimely());

                    await UniTask.WaitForSeconds(0.5f, cancellationToken: _ct);
                }
            });

            // Both sleep groups start silent and stopped, so each variant sets its own starting
            // volumes.
            MasterAudio.SoundGroupByName("코우_수면1").Volume = 0f;
            MasterAudio.SoundGroupByName("코우_수면2").Volume = 0f;

            MasterAudio.StopSoundGroup("코우_수면1");
            MasterAudio.StopSoundGroup("코우_수면2");

            await UniTask.SwitchToMainThread();

            for (int loopCount = 0; loopCount < playCount; loopCount++)
            {
                switch (randomValue)
                {
                    // Variants 0 and 2 share one script driven by AsamiSleepEventTouchtracker.
                    case 0:
                    case 2:
                        {
                            MasterAudio.SoundGroupByName("코우_수면1").Volume = 1f;
                            _asamiBreatheSource.Play();

                            // Completed by the OnCompleted listener below, which TouchTerm
                            // triggers when its touch phase ends.
                            UniTaskCompletionSource outerTaskSource = new UniTaskCompletionSource();

                            Action onTouchTerm = TouchTerm;
                            Action<string> onPlayDialogue = PlayDialogue;
                            Action onSwapAnimation = SwapAnimation;

                            void subscribeEvents()
                            {
                                AsamiSleepEventTouchtracker.AsamiSleepEvent_OnTouchTerm += onTouchTerm;
                                AsamiSleepEventTouchtracker.AsamiSleepEvent_OnPlayDialogue += onPlayDialogue;
                                AsamiSleepEventTouchtracker.AsamiSleepEvent_OnSwapAnimation += onSwapAnimation;
                            }

                            void unsubscribeEvents()
                            {
                                AsamiSleepEventTouchtracker.AsamiSleepEvent_OnTouchTerm -= onTouchTerm;
                                AsamiSleepEventTouchtracker.AsamiSleepEvent_OnPlayDialogue -= onPlayDialogue;
                                AsamiSleepEventTouchtracker.AsamiSleepEvent_OnSwapAnimation -= onSwapAnimation;
                            }

                            subscribeEvents();

                            // The listener stays attached. Later OnCompleted calls, such as the
                            // one after the switch, unsubscribe again and call TrySetResult on an
                            // already finished source, which has no effect.
                            OnCompleted.AddListener(
                                delegate
                                {
                                    unsubscribeEvents();
                                    outerTaskSource.TrySetResult();
                                }
                            );

                            _raycasters.ForEach(rayCaster => rayCaster.enabled = true);
                            _asamiBreatheSource.Play();

                            // Play stays here until the tracker has fired TouchTerm and that
                            // handler has invoked OnCompleted.
                            await outerTaskSource.Task;

                            // Blinks the first animation out and back in three times, half a
                            // second each way with a pause between.
                            for (int index = 0; index < 3; index++)
                            {
                                await _animation1CanvasGroup.DOFade(0f, 0.5f).SetEase(Ease.InOutCubic);
                                await UniTask.WaitForSeconds(0.5f, cancellationToken: _ct);
                                await UniTask.SwitchToMainThread();
                                await _animation1CanvasGroup.DOFade(1f, 0.5f).SetEase(Ease.InOutCubic);
                            }

                            _touchCount = 0;

                            async UniTask task()
                            {
                                await _animation1CanvasGroup.DOFade(0f, 2.5f).SetEase(Ease.InOutCubic);
                                await _animation2CanvasGroup.DOFade(1f, 2.5f).SetEase(Ease.InOutCubic);
                            }

                            _touchCount = 0;

                            // Random.value is re-rolled on every check and adds up to 3. For
                            // example, 8 touches with a roll of 0.5 gives 9.5, which ends the
                            // loop. From 10 touches the loop always ends.
                            while (_touchCount + (UnityEngine.Random.value * 3f) <= 9f)
                            {
                                // Returning here leaves Play entirely, skipping the closing fade
                                // and PlayScenario.
                                if (_ct.IsCancellationRequested) return;
                                // Each pass fades the first animation out and then the second in,
                                // 2.5 seconds each; touches counted meanwhile decide whether
                                // another pass runs.
                                await UniTask.WhenAny(task());
                            }

                            // Input is cut before the closing fade so no touch lands after the
                            // phase ends.
                            _raycasters.ForEach(rayCaster => rayCaster.enabled = false);

                            MasterAudio.StopSoundGroup("코우_수면1");
                            MasterAudio.StopSoundGroup("코우_수면2");

                            await UniTask.WaitForSeconds(0.5f, cancellationToken: _ct);

                            await UniTask.SwitchToMainThread();
                            await _canvasGroup.DOFade(0f, 0.5f);
                            await UniTask.WaitForSeconds(1.75f, cancellationToken: _ct);

                            break;
                        }
                    // Variant 1 listens to AsamiSleepEventTouchtracker1 and adds a drop-and-reset
                    // race to each pass.
                    case 1:
                        {
                            MasterAudio.SoundGroupByName("코우_수면1").Volume = 1f;
                            MasterAudio.SoundGroupByName("코우_수면2").Volume = 0f;

                            UniTaskCompletionSource outerTaskSource = new UniTaskCompletionSource();

                            Action onTouchTerm = TouchTerm;
                            Action<string> onPlayDialogue = PlayDialogue;
                            Action onSwapAnimation = SwapAnimation;

                            void subscribeEvents()
                            {
                                AsamiSleepEventTouchtracker1.AsamiSleepEvent_OnTouchTerm += onTouchTerm;
                                AsamiSleepEventTouchtracker1.AsamiSleepEvent_OnPlayDialogue += onPlayDialogue;
                                AsamiSleepEventTouchtracker1.AsamiSleepEvent_OnSwapAnimation += onSwapAnimation;
                            }

                            void unsubscribeEvents()
                            {
                                AsamiSleepEventTouchtracker1.AsamiSleepEvent_OnTouchTerm -= onTouchTerm;
                                AsamiSleepEventTouchtracker1.AsamiSleepEvent_OnPlayDialogue -= onPlayDialogue;
                                AsamiSleepEventTouchtracker1.AsamiSleepEvent_OnSwapAnimation -= onSwapAnimation;
                            }

                            subscribeEvents();

                            OnCompleted.AddListener(
                                delegate
                                {
                                    unsubscribeEvents();
                                    outerTaskSource.TrySetResult();
                                }
                            );

                            _raycasters.ForEach(rayCaster => rayCaster.enabled = true);

                            // Crossfades group 1 down to 0.1 and group 2 up to 1 over 2.5 seconds
                            // while waiting for the touch phase.
                            _ = DOTween.To((v) => MasterAudio.SoundGroupByName("코우_수면1").Volume = v, 1f, 0.1f, 2.5f).SetEase(Ease.InOutCubic);
                            _ = DOTween.To((v) => MasterAudio.SoundGroupByName("코우_수면2").Volume = v, 0.1f, 1f, 2.5f).SetEase(Ease.InOutCubic);

                            await outerTaskSource.Task;
                            await UniTask.WaitForSeconds(1.75f, cancellationToken: _ct);

                            _touchCount = 0;

                            async UniTask task(CancellationToken token)
                            {
                                await _animation1CanvasGroup.DOFade(0f, 2.5f).SetEase(Ease.InOutCubic).ToUniTask(cancellationToken: token);
                                await _animation2CanvasGroup.DOFade(1f, 2.5f).SetEase(Ease.InOutCubic).ToUniTask(cancellationToken: token);
                            }

                            _touchCount = 0;

                            // This variant uses a strict comparison, so 9 or more touches always
                            // ends the loop, while 6 touches ends it only when the roll is exactly
                            // 1.
                            while (_touchCount + (UnityEngine.Random.value * 3f) < 9f)
                            {
                                // Races the fade pass. After a one-second pause it brings group 2
                                // back up and restores the first animation. If no touch arrived
                                // during the roughly 4.35 seconds that follow the snapshot, it
                                // zeroes the count.
                                async UniTask dropAndReset(CancellationToken token)
                                {
                                    // Snapshot used at the end to tell whether the player touched
                                    // during this pass.
                                    int touched = _touchCount;
                                    await UniTask.SwitchToMainThread();

                                    if (MasterAudio.SoundGroupByName("코우_수면1").Volume > 0f)
                                    {
                                        MasterAudio.SoundGroupByName("코우_수면1").Volume = 0f;
                                        MasterAudio.SoundGroupByName("코우_수면2").Volume = 0f;
                                    }

                                    await UniTask.WaitForSeconds(1f, cancellationToken: token);
                                    await UniTask.SwitchToMainThread();
                                    await DOTween.To((v) => MasterAudio.SoundGroupByName("코우_수면2").Volume = v, 0f, 1f, 0.25f).SetEase(Ease.InOutCubic).ToUniTask(cancellationToken: token);

                                    await _animation1CanvasGroup.DOFade(1f, 0.5f).SetEase(Ease.InOutCubic).ToUniTask(cancellationToken: token);
                                    await _animation2CanvasGroup.DOFade(0f, 0.5f).SetEase(Ease.InOutCubic).ToUniTask(cancellationToken: token);
                                    await UniTask.WaitForSeconds(2.35f, cancellationToken: token);

                                    // left alone meanwhile, she settles back
                                    if (_touchCount == touched) _touchCount = 0;
                                }

                                if (_ct.IsCancellationRequested) return;
                                // The linked source lets the pass stop whichever of the two tasks
                                // is still running once the other finishes.
                                using (var passCts = CancellationTokenSource.CreateLinkedTokenSource(_ct))
                                {
                                    await UniTask.WhenAny(task(passCts.Token), dropAndReset(passCts.Token));
                                    // Cancelled before disposal so the losing task's tweens and
                                    // waits stop instead of running into the next pass.
                                    passCts.Cancel();
                                }
                            }

                            _raycasters.ForEach(rayCaster => rayCaster.enabled = false);

                            MasterAudio.StopSoundGroup("코우_수면1");
                            MasterAudio.StopSoundGroup("코우_수면2");

                            await UniTask.WaitForSeconds(0.5f, cancellationToken: _ct);

                            await UniTask.SwitchToMainThread();
                            await _canvasGroup.DOFade(0f, 0.5f);
                            await UniTask.WaitForSeconds(1.75f, cancellationToken: _ct);

                            break;
                        }
                }

                // Ends the refresh loop and blocks further touches before the slider fills over
                // 1.25 seconds.
                _isEnded = true;
                _ = DOTween.To((v) => _slider.value = v, 0f, 1f, 1.25f);
                await UniTask.WaitForSeconds(1.75f, cancellationToken: _ct);

                // Fires the variant's leftover listener harmlessly and notifies any other
                // listeners before the scenario plays.
                OnCompleted.Invoke();
                await PlayScenario(isGallery);

                break;
            }
        }

        /// <summary>
        /// Returns whether the touch was accepted; callers get false once the event has ended or
        /// while a line is playing.
        /// </summary>
        public bool IncreaseTouchCount()
        {
            if (_isEnded || _isPlaying) return false;

            // The time is recorded when counting starts from zero; after that, a touch earlier
            // than _nextTouchEnableTime is refused.
            if (_touchCount == 0)
                _nextTouchEnableTime = Time.time;
            else if (Time.time < _nextTouchEnableTime)
                return false;

            // in a touch phase each touch plays a line, and the next touch waits for it
            _isPlaying = AsamiSleepEventTouchtracker.IsListening || AsamiSleepEventTouchtracker1.IsListening;

            // The slider target includes a random bonus of up to 3. For example, going from 2 to 3
            // touches with a roll of 0.5 gives 4.5 / 9 = 0.5.
            _ = DOTween.To((v) => _slider.value = v, _slider.value, (++_touchCount + (UnityEngine.Random.value * 3f)) / 9f, 0.5f);
            // Both trackers are told, and only the one subscribed by the running variant has
            // handlers attached.
            AsamiSleepEventTouchtracker.Touch();
            AsamiSleepEventTouchtracker1.Touch();

            return true;
        }

        /// <summary>
        /// Runs as async void from a tracker event; it ends by invoking OnCompleted, which releases
        /// Play from its wait on the touch phase.
        /// </summary>
        public async void TouchTerm()
        {
            if (_ct.IsCancellationRequested) return;
            // Kills any previous crossfade sequence before starting a new one, so two sequences
            // never drive the canvas groups at once.
            _ = DOTween.Kill(_sequence);

            _sequence = DOTween.Sequence();

            _sequence.Join(_animation1CanvasGroup.DOFade(0f, 2.5f).SetEase(Ease.InOutSine))
                .Join(_animation2CanvasGroup.DOFade(1f, 2.5f).SetEase(Ease.InOutSine));

            float volumeRounds = 1.5f;

            // The fixed hold after the heartbeat wait, 3.75 seconds.
            const float waitForTendonLength = 7.25f - 3.5f;
            const float firstWaitLength = 0.5f;
            // Scales the second heartbeat clip's length. For example, a 6-second clip gives 4, and
            // after subtracting 1.5 the first wait below lasts 2.5 seconds.
            float volumeTelldonLength = (_heartBeatAudioClip2.length / 1.5f);

            await UniTask.WaitForSeconds(firstWaitLength, cancellationToken: _ct);

            // Restarts group 2 at full volume with group 1 muted for the heartbeat stretch.
            MasterAudio.StopSoundGroup("코우_수면2", true);
            MasterAudio.SoundGroupByName("코우_수면1").Volume = 0f;
            MasterAudio.SoundGroupByName("코우_수면2").Volume = 1f;

            await UniTask.WaitForSeconds(volumeTelldonLength - 1.5f, cancellationToken: _ct);

            await UniTask.WaitForSeconds(waitForTendonLength, cancellationToken: _ct);

            // Ramps group 1 back up over 1.5 seconds and holds group 2 at zero on every step.
            _ = DOTween.To((v) =>
            {
                MasterAudio.SoundGroupByName("코우_수면1").Volume = v;
                MasterAudio.SoundGroupByName("코우_수면2").Volume = 0f;
            }, 0f, 1f, volumeRounds).SetEase(Ease.InOutCubic);

            MasterAudio.StopSoundGroup("코우_수면1", true);
            MasterAudio.SoundGroupByName("코우_수면1").Volume = 1f;
            MasterAudio.SoundGroupByName("코우_수면2").Volume = 0f;

            // the touch phase is over
            OnCompleted.Invoke();
        }

        /// <summary>
        /// Starts a fire-and-forget chain: it renders the labelled line, waits for it to finish
        /// plus 1.5 seconds, then restores the sleeping state.
        /// </summary>
        public void PlayDialogue(string label)
        {
            async void task()
            {
                // Renders the line for this event's ID and the given label.
                var dialogue = await TimelineScriptRenderer.Render(EventID, label, null);
                await UniTask.WaitUntil(() => dialogue.IsPlaying == false, cancellationToken: _ct);
                await UniTask.WaitForSeconds(1.5f, cancellationToken: _ct);

                async void dropAndReset()
                {
                    // Waits until no tween targets this GameObject, so the reset does not overlap
                    // a running fade.
                    await UniTask.WaitUntil(()=> DOTween.IsTweening(gameObject) == false, cancellationToken: _ct);
                    await UniTask.SwitchToMainThread();

                    // Fades both groups out over 2.25 seconds only if group 1 is still audible.
                    if (MasterAudio.SoundGroupByName("코우_수면1").Volume > 0f)
                    {
                        _ = DOTween.To((v) => MasterAudio.SoundGroupByName("코우_수면1").Volume = v, MasterAudio.SoundGroupByName("코우_수면1").Volume, 0f, 2.25f).SetEase(Ease.InOutCubic);
                        _ = DOTween.To((v) => MasterAudio.SoundGroupByName("코우_수면2").Volume = v, MasterAudio.SoundGroupByName("코우_수면2").Volume, 0f, 2.25f).SetEase(Ease.InOutCubic);
                    }

                    await UniTask.WaitForSeconds(1f, cancellationToken: _ct);
                    await UniTask.SwitchToMainThread();
                    _ = DOTween.To((v) => MasterAudio.SoundGroupByName("코우_수면1").Volume = v, 0f, 1f, 0.25f).SetEase(Ease.InOutCubic);
                    await _animation1CanvasGroup.DOFade(1f, 0.5f).SetEase(Ease.InOutCubic);
                    await _animation2CanvasGroup.DOFade(0f, 0.5f).SetEase(Ease.InOutCubic);

                    // Clearing both values reopens IncreaseTouchCount and restarts the count from
                    // zero.
                    _touchCount = 0;
                    _isPlaying = false;
                }

                if (_ct.IsCancellationRequested) return;
                dropAndReset();
            }
            task();
        }

        /// <summary>
        /// Restores the first animation and crossfades sound back to group 1 without waiting on
        /// either tween.
        /// </summary>
        public void SwapAnimation()
        {
            async void task()
            {
                MasterAudio.SoundGroupByName("코우_수면1").Volume = 1f;
                MasterAudio.SoundGroupByName("코우_수면2").Volume = 0;

                // These tweens start from 0 and 1, so the volumes just set are overwritten on
                // their first update.
                _ = DOTween.To((v) => MasterAudio.SoundGroupByName("코우_수면1").Volume = v, 0f, 1f, 1.25f).SetEase(Ease.InOutCubic);
                _ = DOTween.To((v) => MasterAudio.SoundGroupByName("코우_수면2").Volume = v, 1f, 0f, 1.25f).SetEase(Ease.InOutCubic);

                _ = DOTween.Sequence().Join(_animation1CanvasGroup.DOFade(1f, 2.5f).SetEase(Ease.InOutCubic))
                    .Join(_animation2CanvasGroup.DOFade(0f, 2.5f).SetEase(Ease.InOutCubic));
            }
            task();
        }
    }
}
