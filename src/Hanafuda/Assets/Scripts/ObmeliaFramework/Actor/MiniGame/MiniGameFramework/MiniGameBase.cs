/*
 * Base behaviour for a UI mini game that slides its content panel in and out and reports whether
 * the player cleared it. A controller calls Init once, calls Ready to show the panel, and then
 * awaits Play, which resolves when _isEnd is set and returns _isClear. End locks input and plays
 * the hide slide. Clear and Fail show a message and then deactivate the object at once.
 * _showHideSequence holds whichever slide tween is current, so each new step can kill the last
 * one.
 */
using System.Threading;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame
{
    public abstract partial class MiniGameBase : SerializedMonoBehaviour, IMiniGame, IInitializable<MiniGameID>
    {
        [SerializeField]
        public RectTransform _contentRectTransform;

        [SerializeField]
        public Text _guideText;

        [Space]
        [SerializeField]
        public MiniGameFailLogicBase[] _failLogics;

        public MiniGameID _miniGameID;
        public bool _interactable;
        public bool _isClear;
        public bool _isEnd;

        /// <summary>
        /// This is the only tween that moves _contentRectTransform. Ready, End, Clear and Fail each
        /// kill it first, so two slides never fight over the panel position.
        /// </summary>
        public Sequence _showHideSequence;

        public abstract string Name { get; }
        public abstract MiniGameType Type { get; }

        public bool Interactable
        {
            get
            {
                return this._interactable;
            }
            set
            {
                this._interactable = value;
            }
        }
        public virtual bool IsAvailable => true;
        /// <summary>
        /// By default a mini game can be placed only once the sector 21 mini game is unlocked.
        /// </summary>
        public virtual bool CanSet => this.IsSectorMiniGameUnlocked();

        public virtual string GuideText => "";

        /// <summary>
        /// Parks the panel at x = -1920 while the object is inactive. Ready later captures that x
        /// as the slide target.
        /// </summary>
        public virtual void Init(MiniGameID miniGameID)
        {
            this._miniGameID = miniGameID;
            this.gameObject.SetActive(false);
            this.Interactable = false;

            var position = this._contentRectTransform.localPosition;
            position.x = -1920f;
            this._contentRectTransform.localPosition = position;
        }

        /// <summary>
        /// Input is enabled before the slide starts, so the panel can be clicked while it is still
        /// moving. The method returns only when the show tween completes.
        /// </summary>
        public virtual async UniTask Ready()
        {
            this.gameObject.SetActive(true);
            this.Interactable = true;
            this._showHideSequence.Kill();
            this._showHideSequence = this.ShowSequence();
            this._showHideSequence.Play();
            await this._showHideSequence.AsyncWaitForCompletion();
        }

        /// <summary>
        /// Captures the panel position when the sequence is built. On playback the panel jumps to x
        /// = -Screen.width * x / 1350 and then tweens back to the captured x in 0.5 s. Example:
        /// after Init (x = -1920) on a 1920-wide screen, it starts near 2730.7 and slides to -1920.
        /// </summary>
        public virtual Sequence ShowSequence()
        {
            Vector2 originalPosition = this._contentRectTransform.localPosition;
            var sequence = DOTween.Sequence()
                .AppendCallback(() =>
                {
                    this._contentRectTransform.localPosition = new Vector2(
                    -Screen.width * originalPosition.x / 1350f,
                    originalPosition.y);
                })
                .Append(this._contentRectTransform.DOLocalMoveX(
                    originalPosition.x,
                    0.5f));

            return sequence;
        }

        /// <summary>
        /// Polls each frame until _isEnd becomes true. Cancelling ct ends the wait with an
        /// OperationCanceledException instead of a result.
        /// </summary>
        public async UniTask<bool> Play(CancellationToken ct)
        {
            await UniTask.WaitUntil(() => this._isEnd, cancellationToken: ct);

            return this._isClear;
        }

        /// <summary>
        /// The object is deactivated only after the hide slide finishes, so the animation stays
        /// visible.
        /// </summary>
        public async UniTask End()
        {
            this.Interactable = false;
            this.EndMiniGameProcess();
            this._showHideSequence.Kill();
            this._showHideSequence = this.HideSequence();
            await this._showHideSequence.Play().AsyncWaitForCompletion();
            this.gameObject.SetActive(false);
        }

        public virtual void EndMiniGameProcess() { }

        /// <summary>
        /// Slides to x = 400, then snaps to -Screen.width * x / 1350 using the x captured at build
        /// time. Example: x = -1920 on a 1280-wide screen gives about 1820.4.
        /// </summary>
        public virtual Sequence HideSequence()
        {
            Vector2 originalPosition = this._contentRectTransform.localPosition;
            var sequence = DOTween.Sequence()
                .Append(this._contentRectTransform
                .DOLocalMoveX(
                    400f,
                    0.5f))
                .AppendCallback(() =>
                {
                    this._contentRectTransform.localPosition = new Vector2(
                    -Screen.width * originalPosition.x / 1350f,
                    originalPosition.y);
                });

            return sequence;
        }

        /// <summary>
        /// The sound plays only if an AudioManager instance exists. After the message and a 500 ms
        /// wait, the panel is removed without a slide, and the result is saved under
        /// MiniGameIDs.A2_0, incrementing its achieved count.
        /// </summary>
        public virtual async UniTask Clear()
        {
            if (AudioManager.HasInstance)
            {
                this.OwnerScene.TabManager.PlayAudioNoneCriSource(SEID.SE_MGW_ANSWER_OK0, AudioHandler.Play);
            }

            this.Interactable = false;
            var text = "部屋 に 水 を 遣り、\n和 蝋燭 を 消した。";

            await this.OwnerScene.RoughName.ProgressMessageReading(text);            
            await UniTask.Delay(500);            
            this._showHideSequence.Kill();
            this.gameObject.SetActive(false);

            SaveMiniGameHandler.Save<MiniGameIDs, MiniGameID>(MiniGameIDs.A2_0, this._miniGameID, clear =>
            {
                clear = true;
                SaveMiniGameHandler.IncrementAchievedNum(MiniGameIDs.A2_0);
            });
        }

        /// <summary>
        /// Follows the same flow as Clear, but without the delay or the save.
        /// </summary>
        public virtual async UniTask Fail()
        {
            if (AudioManager.HasInstance)
            {
                this.OwnerScene.TabManager.PlayAudioNoneCriSource(SEID.WAVE_MGW_ANSWER_NG, AudioHandler.Play);
            }

            this.Interactable = false;
            var text = $"{this.Name}\nさんが転んだ…";

            await this.OwnerScene.RoughName.ProgressMessageReading(text);
            
            this._showHideSequence.Kill();

            this.gameObject.SetActive(false);
        }

        public bool IsSectorMiniGameUnlocked()
        {
            var condition = Manager.ConditionalHandler.ConditionalObmeliaManager.Builder
                .Create()
                .UnlockSectorMiniGame(21)
                .Build();

            var result = Manager.ConditionalHandler.GetResult(condition);
            return result;
        }
    }
}
