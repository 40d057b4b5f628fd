/*
 * Runs a shrine event that raises the player's vitality. It follows the same flow as the Mio
 * shrine event: Play waits on the base class, locks the camera and controls in Sequence1, builds
 * the shrine effect tween, and then waits 3 seconds. Building the effect also plays the
 * distance-based signal sound and queues the vitality messages. SequenceInoltre1 unlocks the
 * player and raises VitalityLevel by 1, refreshes the room and restarts the listed objects.
 * SequenceConclusion1 moves the camera back and removes this event from the cache.
 */
using System;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using UnityEngine;
using PathCreation;

namespace Obmelia.PlayScene.Event
{
    using PlayScene = Obmelia.PlayScene.Event.PlaySceneSound; using Text = Obmelia.PlayScene.Event.EventText;
    ///<summary>
    /// 効果のある出来事：プレーヤーへの願い
    ///</summary>
    public class Player_Wish : MonoBehaviourEventBase, ISpotEnterStart<Shrine.Shrine>, IAutoStartEvent
    {
        [SerializeField]
        public GameObject _eventShrine;

        [SerializeField]
        public ParticleSystem _shrineEffect;

        [SerializeField]
        public PathCreator _shrineEffectPathCreator;

        [Space]
        [SerializeField]
        public GameObject[] _timelyRefreshes;

        /// <summary>
        /// The vitality amount this event asks for; PlayersUIManager returns the amount it actually
        /// applied.
        /// </summary>
        public const int IncreaseVitality = 30;
        /// <summary>
        /// Created when the component is built and nested at the start of the shrine effect
        /// sequence.
        /// </summary>
        public Sequence _effectSequence = DOTween.Sequence();

        /// <summary>
        /// この出来事セット可能
        /// </summary>
        public override bool CanSet
        {
            get
            {
                // The event can be set only while VitalityLevel is under 6, so level 5 qualifies
                // and 6 does not.
                return Character.CharacterDataTable.GetByCharacterId(CharacterID.Player).VitalityLevel < 6;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init(EventID eventID)
        {
            base.Init(eventID);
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
            await UniTask.Delay(3000, cancellationToken: this.GetCancellationTokenOnDestroy());
        }
        /// <summary>
        /// プレーヤーの仕事が終了するかどうか
        /// </summary>
        public override async UniTask<bool> Complete()
        {
            // Reports completion at once, with no wait before it.
            return true;
        }
        #endregion

        /// <summary>
        /// シーケンス１：プレーヤー見つめる
        /// </summary>
        public async UniTask Sequence1()
        {
            await SequencePlayerMonitor1();
            await UniTask.Delay(500, cancellationToken: this.GetCancellationTokenOnDestroy());
            SequenceEffect1();
        }

        /// <summary>
        /// シーケンス１：プレーヤー見つめる：カメラ、プレーヤー操作制限
        /// </summary>
        public async UniTask SequencePlayerMonitor1()
        {
            // The camera transition finishes first, then control is locked 0.5 seconds later.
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
            // Speed is path length divided by duration, so a path of 10 over 5 seconds plays at
            // speed 2.
            _shrineEffect.playbackSpeed = _shrineEffectPathCreator.path.length / shrineEffectAnimationTime;

            // This sequence ends with the shake step; no interval or follow-up effect comes after
            // it.
            Sequence sequence = DOTween.Sequence()
                .SetId(this)
                .Append(_effectSequence)
                .AppendCallback(() =>
                {
                    _shrineEffect.Play();
                })
                .AppendCallback(() =>
                {
                    ControllableCamera2D.Instance.StartCameraShake(0.4f, 72, 0.2f, 24);
                    PlayScene.Instance.SFX_KamiShake();
                    // 0.1秒後：エフェクトクリア
                    BackgroundMiscPlayer.Instance.DConfirm();
                });
            // These calls run while the sequence is being built, not at a tween step.
            SignalPlay1();
            SequenceMessaging1();
            return sequence;
        }

        public void SignalPlay1()
        {
            float soundDistance = ((Vector2)_eventShrine.transform.position - PlayersScene.Instance.PlayersRole.GetPosition()).magnitude;
            SignalSound1(soundDistance);
        }

        /// <summary>
        /// シーケンス１：プレーヤー見つめる：メッセージング
        /// </summary>
        public void SequenceMessaging1()
        {
            // 効果数値
            int value = IncreaseVitality;
            // A result of 0 or less plays the error sound instead of the chips sound.
            int playValue = PlayersUIManager.Instance.IncreaseVitality(value);

            // 活力音効データ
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
                Text = Text.Format(TextID.KeyWords5),
                ExtraText = ""
            });
            // The applied amount follows a colon, so a gain of 30 shows as "：30".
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
            await ProCamera2DInitLimitBox.Default.TransitionExitAsync();
            await UniTask.Delay(500, cancellationToken: this.GetCancellationTokenOnDestroy());
            PlayersScene.Instance.PlayersBehavior.UnlockControl();
            // Raising VitalityLevel here changes CanSet: a level that reaches 6 no longer lets
            // this event be set.
            Character.CharacterDataTable.GetByCharacterId(CharacterID.Player).VitalityLevel += 1;

            // 画面刷新
            EventsManager.Instance.RoomEventsListRefresh(StatusController.Instance.RoomID);

            // Turning each object off then on again fires its OnDisable and OnEnable, and the
            // object always ends up active.
            for (int i = 0; i < _timelyRefreshes.Length; i++)
            {
                _timelyRefreshes[i].SetActive(false);
                _timelyRefreshes[i].SetActive(true);
            }
        }

        /// <summary>
        /// Being static, this method removes the cache entry by the fixed EventID.playerwish, not
        /// by the instance's EventID.
        /// </summary>
        public static async UniTask SequenceConclusion1()
        {
            await EventsScene.Instance.CameraRecoverMove1();
            EventsManager.Instance.RemoveCache(EventID.playerwish);
        }
    }
}
