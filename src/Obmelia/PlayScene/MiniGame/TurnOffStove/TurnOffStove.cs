/*
 * Runs the stove minigame. Ready stops the smoke and builds two paused, reusable shake sequences,
 * one for the fish and one for the off button. It starts the fish shake, then, once base.Ready
 * finishes, subscribes the button and starts the sizzle sound. A single button press clears the
 * game: it pauses the fish, shakes the button, plays its sound, hides the fish and smoke, sets
 * IsClear and calls Calculate. EndMiniGameProcess undoes the subscription, kills the fish sequence
 * and stops the sizzle. Refresh just closes the game.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.TurnOffStove
{
    /// <summary>
    /// 미니 게임_가스레인지 끄기
    /// </summary>
    public partial class TurnOffStove : MiniGameBase, IRefreshable
    {
        [Space(10)]
        [SerializeField] public Button _turnOffButton;
        [SerializeField] public Image _turnOffButtonImage;

        [SerializeField] public Sprite _greenImage;
        [SerializeField] public Sprite _redImage;
        [SerializeField] public Sprite _blackImage;

        [Space(10), SerializeField] public Image _fishImage;
        [SerializeField] public ParticleSystem _smokeParticle;

        [Space(10), SerializeField] public AudioClip _sizzlingAudioClip; // 지글지글 효과음
        [SerializeField] public AudioClip _buttonAudioClip; // 버튼 효과음

        public readonly Vector2 _shakePower = new Vector2(5f, 3f);
        public const float _rotatePower = 1f;

        public override string Name => "GasRange";
        public override MiniGameType Type => MiniGameType.TurnOffStove;
        public override string GuideText => "도어락 비밀번호 입력하기";
        public override bool CanSet => true;

        public Sequence _fishSizzlingSequence;
        public Sequence _turnOffButtonSequence;


        public override void Init(MiniGameID miniGameID) {
            base.Init(miniGameID);
        }

        public override async UniTask Ready() {

            // 1. 물고기 기름 기본 상태 재생
            _smokeParticle.Stop();

            // Built before the listener is attached, so OnTurnOffButtonDown always finds a
            // sequence to Restart.
            _turnOffButtonSequence = CreateTurnOffButtonSequence();

            _fishSizzlingSequence = CreateFishSizzlingSequence();
            // The sequence comes back with SetPause applied, so it has to be started explicitly
            // here.
            _fishSizzlingSequence.Play();

            await base.Ready();
            // The listener is added only after base.Ready completes, so clicks during that phase
            // do not reach the handler.
            _turnOffButton.onClick.AddListener(OnTurnOffButtonDown);

            // 지글지글 소리 들리기 
            SoundManager.Instance.StartSound(_sizzlingAudioClip);
        }

        public override void EndMiniGameProcess() {
            // This matches the AddListener in Ready. Without it, a later Ready would add a second
            // listener and one click would run the handler twice.
            _turnOffButton.onClick.RemoveListener(OnTurnOffButtonDown);

            _fishSizzlingSequence?.Kill();

            // 지글지글 소리 끄기 
            SoundManager.Instance.StopSound(_sizzlingAudioClip);
        }

        /// <summary>
        /// Refreshing closes the game and reports success.
        /// </summary>
        public bool Refresh() {
            CloseGame();
            return true;
        }

        #region 전용 메서드

        /// <summary>
        /// 물고기 기름 기본(지글지글)
        /// </summary>
        public void PlayFishSizzling() {
            // Restart works after the sequence completes because SetAutoKill(false) keeps it
            // alive.
            _fishSizzlingSequence.Restart();
        }

        /// <summary>
        /// 물고기 기름 기본(지글지글)
        /// </summary>
        public Sequence CreateFishSizzlingSequence() {
            Sequence sequence = DOTween.Sequence();
            // Each step tweens back to this captured position, so replays start from the same
            // spot.
            var originalPosition = _fishImage.rectTransform.anchoredPosition;

            // Keeps the sequence alive after it finishes so it can be restarted.
            sequence.SetAutoKill(false);

            // Four 0.25 s shakes (right, up, left, down) run back to back for 1 s in total.
            // Insert(0f, ...) uses absolute time 0, so every rotate and return-to-origin tween
            // starts together with the first shake.
            sequence.Append(Extension.ShakePosition(_fishImage.rectTransform, 0.25f, new Vector3(5f, 0f), 10, 1, false, true))
                .Insert(0f, _fishImage.rectTransform.DORotate(new Vector3(0, 0, 0f), 0.125f))
                .Insert(0f, _fishImage.rectTransform.DOAnchorPos(originalPosition, 0.125f));

            sequence.Append(Extension.ShakePosition(_fishImage.rectTransform, 0.25f, new Vector3(0f, 2f), 10, 1, false, true))
                .Insert(0f, _fishImage.rectTransform.DORotate(new Vector3(0, 0, 2f), 0.25f))
                .Insert(0f, _fishImage.rectTransform.DOAnchorPos(originalPosition, 0.125f));

            sequence.Append(Extension.ShakePosition(_fishImage.rectTransform, 0.25f, new Vector3(-5f, 0f), 10, 1, false, true))
                .Insert(0f, _fishImage.rectTransform.DORotate(new Vector3(0, 0, 0f), 0.125f))
                .Insert(0f, _fishImage.rectTransform.DOAnchorPos(originalPosition, 0.125f));

            sequence.Append(Extension.ShakePosition(_fishImage.rectTransform, 0.25f, new Vector3(0f, -2f), 10, 1, false, true))
                .Insert(0f, _fishImage.rectTransform.DORotate(new Vector3(0, 0, -2f), 0.25f))
                .Insert(0f, _fishImage.rectTransform.DOAnchorPos(originalPosition, 0.125f));

            // The sequence is returned in a paused state; callers start it with Play or Restart.
            sequence.SetPause();

            return sequence;
        }

        /// <summary>
        /// 끄기 버튼 흔들림 시퀀스
        /// </summary>
        public Sequence CreateTurnOffButtonSequence() {
            Sequence sequence = DOTween.Sequence();
            // Same pattern as the fish sequence.
            var originalPosition = _turnOffButton.image.rectTransform.anchoredPosition;

            sequence.SetAutoKill(false);

            // Five 0.25 s shake steps give 1.25 s in total. As in the fish sequence, every Insert
            // starts at time 0 of the sequence.
            sequence.Append(Extension.ShakePosition(_turnOffButton.image.rectTransform, 0.25f, new Vector3(5f, 0f), 10, 1, false, true))
                .Insert(0f, _turnOffButton.image.rectTransform.DORotate(new Vector3(0, 0, 0f), 0.125f))
                .Insert(0f, _turnOffButton.image.rectTransform.DOAnchorPos(originalPosition, 0.125f));

            sequence.Append(Extension.ShakePosition(_turnOffButton.image.rectTransform, 0.25f, new Vector3(0f, 0f), 10, 1, false, true))
                .Insert(0f, _turnOffButton.image.rectTransform.DORotate(new Vector3(0, 0, 2f), 0.25f))
                .Insert(0f, _turnOffButton.image.rectTransform.DOAnchorPos(originalPosition, 0.125f));

            sequence.Append(Extension.ShakePosition(_turnOffButton.image.rectTransform, 0.25f, new Vector3(6f, 0f), 10, 1, false, true))
                .Insert(0f, _turnOffButton.image.rectTransform.DORotate(new Vector3(0, 0, 0f), 0.125f))
                .Insert(0f, _turnOffButton.image.rectTransform.DOAnchorPos(originalPosition, 0.125f));

            sequence.Append(Extension.ShakePosition(_turnOffButton.image.rectTransform, 0.25f, new Vector3(0f, 0f), 10, 1, false, true))
                .Insert(0f, _turnOffButton.image.rectTransform.DORotate(new Vector3(0, 0, -2f), 0.25f))
                .Insert(0f, _turnOffButton.image.rectTransform.DOAnchorPos(originalPosition, 0.125f));

            sequence.Append(Extension.ShakePosition(_turnOffButton.image.rectTransform, 0.25f, new Vector3(-5f, 0f), 10, 1, false, true))
                .Insert(0f, _turnOffButton.image.rectTransform.DORotate(new Vector3(0, 0, 0f), 0.125f))
                .Insert(0f, _turnOffButton.image.rectTransform.DOAnchorPos(originalPosition, 0.125f));

            sequence.SetPause();

            return sequence;
        }

        /// <summary>
        /// 버튼 클릭 사운드
        /// </summary>
        public void PlayButtonSound() {
            SoundManager.Instance.PlayOneShot(_buttonAudioClip);
        }

        /// <summary>
        /// 끄기 버튼을 클릭했을 때
        /// </summary>
        public void OnTurnOffButtonDown() {
            // Disabling the Button component stops further clicks, so the handler runs once per
            // Ready.
            _turnOffButton.enabled = false;
            _fishSizzlingSequence?.Pause();
            _smokeParticle.Stop();

            // Restart plays the shake from the beginning even if it has already played.
            _turnOffButtonSequence.Restart();

            PlayButtonSound();

            // HideFish sets the black sprite, and the red sprite set a few lines later replaces
            // it, so the button ends on red.
            HideFish();

            // IsClear is raised before Calculate runs.
            IsClear = true;

            // Clearing the material makes the fish image fall back to the default UI material.
            _fishImage.material = null;
            _turnOffButtonImage.sprite = _redImage;

            Calculate();
        }

        /// <summary>
        /// 물고기와 연기 숨기기
        /// </summary>
        public void HideFish() {
            // OnTurnOffButtonDown overwrites this sprite with red right after the call.
            _turnOffButtonImage.sprite = _blackImage;
            _fishImage.gameObject.SetActive(false);
            _smokeParticle.gameObject.SetActive(false);
        }
        #endregion
    }
}
