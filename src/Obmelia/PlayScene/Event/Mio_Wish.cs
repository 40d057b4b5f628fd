/*
 * Runs a shrine event that raises Mio's favor. Play waits on the base class, then Sequence1 moves
 * the camera, locks player control and starts the shrine effect, then waits 3 seconds.
 * SequenceEffect1 builds the effect tween and, in the same call, plays the signal sound and queues
 * the favor messages. SequenceEffect2 plays the room effect, and through SequenceRefresh2 it
 * raises FavorLevel by 1, refreshes the room, restarts objects and drops the cached event.
 * SequenceInoltre1 and SequenceCameraReturn1 each exit the camera transition; SequenceInoltre1
 * also unlocks the player control that SequencePlayerMonitor1 locked.
 */
using System.Collections.Generic;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using PathCreation;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    using PlayScene = Obmelia.PlayScene.Event.PlaySceneSound; using Text = Obmelia.PlayScene.Event.EventText;
    ///<summary>
    /// 好感度効果のある出来事：卜部美緒への願い
    ///</summary>
    public class Mio_Wish : MonoBehaviourEventBase, ISpotEnterStart<Shrine.Shrine>, IAutoStartEvent
    {
        /// <summary>
        /// Shown by Activate and hidden by Deactivate; its position sets where the shrine effect
        /// plays and how far away the signal sound is.
        /// </summary>
        [SerializeField]
        public GameObject _eventShrine;

        [SerializeField]
        public ParticleSystem _shrineEffect;

        /// <summary>
        /// The length of this path sets the effect's duration through SFX_BasickUnitMove and also
        /// sets the particle playback speed.
        /// </summary>
        [SerializeField]
        public PathCreator _shrineEffectPathCreator;

        [Space]
        [SerializeField]
        public GameObject _eventMioRoom;

        [SerializeField]
        public ParticleSystem _mioRoomEffect;

        [SerializeField]
        public PathCreator _mioRoomEffectPathCreator;

        /// <summary>
        /// Each of these objects is turned off and on again in SequenceRefresh2.
        /// </summary>
        [Space]
        [SerializeField]
        public GameObject[] _timelyRefreshes;

        /// <summary>
        /// The favor amount this event asks for; MioStatusManager returns the amount it actually
        /// applied.
        /// </summary>
        public const int IncreaseFavor = 3;
        /// <summary>
        /// Created when the component is built and nested at the start of each effect sequence this
        /// class builds.
        /// </summary>
        public Sequence _effectSequence = DOTween.Sequence();

        /// <summary>
        /// この出来事セット可能
        /// </summary>
        public override bool CanSet
        {
            get
            {
                // The event can be set only while Mio's FavorLevel is under 8, so level 7
                // qualifies and 8 does not.
                return Character.CharacterDataTable.GetByCharacterId(CharacterID.Mio).FavorLevel < 8;
            }
        }

        /// <summary>
        /// 登场キャラ
        /// </summary>
        public CharacterID CharacterID { get; } = CharacterID.Mio;

        /// <summary>
        /// 通用立绘图片名
        /// </summary>
        public string HalfBody { get; } = "other_mio";
        public List<DialogueData> EndDialogueDatas { get; } = new List<DialogueData>();

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init(EventID eventID)
        {
            base.Init(eventID);
            // SequenceMessaging1 reads this dialogue as EndDialogueDatas[0], so Init must run
            // before Play.
            DialogueData dialogueData = new DialogueData() { invalidTime = 3.0f, displayTime = 3.0f, voicebit = 30000};
            dialogueData.ConstructDialogueDataScrBin("対話_マイホーム_E035_000");
            EndDialogueDatas.Add(dialogueData);
        }
        #region 出来事開始
        /// <summary>
        /// 出来事開始
        /// </summary>
        public override bool Activate()
        {
            base.Activate();
            _eventShrine.SetActive(true);
            return true;
        }
        /// <summary>
        /// 出来事終了
        /// </summary>
        public override bool Deactivate()
        {
            _eventShrine.SetActive(false);
            return true;
        }

        /// <summary>
        /// プレーヤーの仕事
        /// </summary>
        public override async UniTask Play(bool isGallery)
        {
            await base.Play(isGallery);
            await Sequence1();
            // Sequence1 returns as soon as the tween is built and the messages are queued, so this
            // delay keeps Play running for 3 more seconds while they show.
            await UniTask.Delay(3000, cancellationToken: this.GetCancellationTokenOnDestroy());
        }
        /// <summary>
        /// プレーヤーの仕事が終了するかどうか
        /// </summary>
        public override async UniTask<bool> Complete()
        {
            // The token cancels this wait if the component's GameObject is destroyed.
            await UniTask.Delay(1000, cancellationToken: this.GetCancellationTokenOnDestroy());
            return true;
        }
        #endregion

        /// <summary>
        /// シーケンス１：プレーヤー見つめる
        /// </summary>
        public async UniTask Sequence1()
        {
            // The camera transition finishes first, then control is locked, then the effect starts
            // after another 0.5 seconds.
            await SequencePlayerMonitor1();
            await UniTask.Delay(500, cancellationToken: this.GetCancellationTokenOnDestroy());
            SequenceEffect1();
        }

        /// <summary>
        /// シーケンス１：プレーヤー見つめる：カメラ、プレーヤー操作制限
        /// </summary>
        public async UniTask SequencePlayerMonitor1()
        {
            await ProCamera2DInitLimitBox.Default.TransitionEnterToAsync();
            await UniTask.Delay(500, cancellationToken: this.GetCancellationTokenOnDestroy());
            PlayersScene.Instance.PlayersBehavior.LockControl();
        }

        /// <summary>
        /// シーケンス１：プレーヤー見つめる：特効
        /// </summary>
        public Sequence SequenceEffect1()
        {
            // The effect starts 2 units above the shrine, and its duration comes from the path
            // length.
            float shrineEffectAnimationTime = PlayScene.Instance.SFX_BasickUnitMove((Vector2)_eventShrine.transform.position + new Vector2(0.0f, 2.0f), _shrineEffectPathCreator.path.length);
            // The speed is path length divided by duration, so a path of 12 with a 4-second
            // duration plays the particles at speed 3.
            _shrineEffect.playbackSpeed = _shrineEffectPathCreator.path.length / shrineEffectAnimationTime;

            Sequence sequence = DOTween.Sequence()
                .SetId(this)
                .Append(_effectSequence)
                .AppendCallback(() =>
                {
                    _shrineEffect.Play();
                })
                .AppendCallback(() =>
                {
                    // The shake and the shake sound fire in the same step as the particle start,
                    // with no interval between them.
                    ControllableCamera2D.Instance.StartCameraShake(0.4f, 72, 0.2f, 24);
                    PlayScene.Instance.SFX_KamiShake();
                    // 0.1秒後：エフェクトクリア
                    BackgroundMiscPlayer.Instance.DConfirm();
                })
                .AppendInterval(shrineEffectAnimationTime - 0.1f)
                .AppendCallback(() =>
                {
                    // This runs after the interval of duration minus 0.1 seconds, so for a
                    // 4-second effect Mio's room effect starts at 3.9 seconds.
                    EventsScene.Instance.EventMioRoom.PlayBackgroundEffect(_mioRoomEffect);
                });
            // These two calls run now, while the sequence is being built, so the signal and
            // messages do not wait for any tween step.
            SignalPlay1();
            SequenceMessaging1();
            return sequence;
        }

        public void SignalPlay1()
        {
            // The sound uses the flat 2D distance from the shrine to the player.
            float soundDistance = ((Vector2)_eventShrine.transform.position - PlayersScene.Instance.PlayersRole.GetPosition()).magnitude;
            SignalSound1(soundDistance);
        }

        /// <summary>
        /// シーケンス１：プレーヤー見つめる：メッセージング
        /// </summary>
        public void SequenceMessaging1()
        {
            // The Mio dialogue is queued ahead of the favor messages.
            _ = MessagingOptions.MessageAdd(EndDialogueDatas[0]);

            PlayScene.Instance.SFX_EventLoveLoveSignal();

            // 効果数値
            int value = IncreaseFavor;
            // If playValue is 0 or less, the error sound plays instead of the chips sound.
            int playValue = MioStatusManager.Instance.IncreaseFavor(value);

            // 好感度音効データ
            if (0 < playValue)
            {
                PlayScene.Instance.SFX_ButtonChips();
            }
            else
            {
                PlayScene.Instance.SFX_Error1();
            }

            // 表示情報を積む
            _ = MessagingOptions.MessageAdd(new MessageElement()
            {
                Text = Text.Format(TextID.KeyWords14),
                ExtraText = ""
            });
            // The applied amount is shown after a full-width colon, so a gain of 3 shows as "：3".
            _ = MessagingOptions.MessageAdd(new MessageElement()
            {
                Text = Text.Format(TextID.KeyWords15),
                ExtraText = "：" + playValue
            });
        }

        public void SignalSound1(float distance)
        {
            PlayScene.Instance.SFX_EventShrineSignal(distance);
        }

        /// <summary>
        /// 出来事終了シーケンス：プレーヤー戻るビヘイビア
        /// </summary>
        public async UniTask SequenceInoltre1()
        {
            // Undoes SequencePlayerMonitor1 in reverse order: the camera exits first, then control
            // is unlocked 0.5 seconds later.
            await ProCamera2DInitLimitBox.Default.TransitionExitAsync();
            await UniTask.Delay(500, cancellationToken: this.GetCancellationTokenOnDestroy());
            PlayersScene.Instance.PlayersBehavior.UnlockControl();
        }

        public Sequence SequenceEffect2()
        {
            // This effect plays at the room's own position with no offset, and passes an extra 3.0
            // argument that the shrine effect does not pass.
            float shrineEffectAnimationTime = PlayScene.Instance.SFX_BasickUnitMove((Vector2)_eventMioRoom.transform.position + new Vector2(0.0f, 0.0f), _mioRoomEffectPathCreator.path.length, 3.0f);
            _mioRoomEffect.playbackSpeed = _mioRoomEffectPathCreator.path.length / shrineEffectAnimationTime;

            Sequence sequence = DOTween.Sequence()
                .SetId(this)
                .Append(_effectSequence)
                .AppendCallback(() =>
                {
                    _mioRoomEffect.Play();
                })
                .AppendCallback(() =>
                {
                    PlayScene.Instance.SFX_KamiShield();
                })
                .AppendInterval(shrineEffectAnimationTime)
                .AppendCallback(() =>
                {
                    // The room particles are stopped once the full duration has passed; the shrine
                    // effect in SequenceEffect1 has no matching stop.
                    _mioRoomEffect.Stop();
                });
            // As in SequenceEffect1, the sound and the refresh run right away, not at a tween
            // step.
            SignalPlay2();
            SequenceRefresh2();
            return sequence;
        }

        public void SignalPlay2()
        {
            float soundDistance = ((Vector2)_eventMioRoom.transform.position - PlayersScene.Instance.PlayersRole.GetPosition()).magnitude;
            SignalSound2(soundDistance);
        }

        public void SequenceRefresh2()
        {
            // Raising FavorLevel here changes CanSet: a level that reaches 8 no longer lets this
            // event be set.
            Character.CharacterDataTable.GetByCharacterId(CharacterID.Mio).FavorLevel += 1;

            // The room's event list is rebuilt after the level change, so it reflects the new
            // FavorLevel.
            EventsManager.Instance.RoomEventsListRefresh(StatusController.Instance.RoomID);

            // Turning each object off then on again in Unity fires OnDisable and OnEnable, and the
            // object always ends up active.
            for (int i = 0; i < _timelyRefreshes.Length; i++)
            {
                _timelyRefreshes[i].SetActive(false);
                _timelyRefreshes[i].SetActive(true);
            }

            // This event is removed from the manager's cache under its own EventID.
            EventsManager.Instance.RemoveCache(EventID);
        }

        public void SignalSound2(float distance)
        {
            PlayScene.Instance.SFX_EventShrineSignal(distance);
        }

        /// <summary>
        /// Waits a full second after the camera exits before confirming the camera's target
        /// position.
        /// </summary>
        public async UniTask SequenceCameraReturn1()
        {
            await ProCamera2DInitLimitBox.Default.TransitionExitAsync();
            await UniTask.Delay(1000, cancellationToken: this.GetCancellationTokenOnDestroy());
            ControllableCamera2D.Instance.ConfirmCameraTargetPos();
        }

        /// <summary>
        /// Being static, this method uses no component state, and its delay has no cancellation
        /// token tied to this object.
        /// </summary>
        public static async UniTask SequenceConclusion1()
        {
            await ProCamera2DInitLimitBox.Default.TransitionExitAsync();
            await UniTask.Delay(500);
        }
    }
}
