/*
 * A two-step burner minigame. Ready makes only the first entry of _valves interactive and locks
 * the vent. Pressing that valve stops the pan smoke and unlocks the vent, and pressing the vent
 * stops its smoke. Each step sets its own flag and calls CheckClear, which clears the game only
 * once both flags are true. The valve and vent sequences are created empty with auto-kill off and
 * are played, paused or killed around these steps. Init must run first so that every valve and the
 * vent know this owner.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.TurnOffHotelBurner
{
    /// <summary>
    /// 미니 게임_호텔 버너 끄기
    /// </summary>
    public partial class TurnOffHotelBurner : MiniGameBase, IRefreshable
    {
        [Space(10)]
        [SerializeField] public List<HotelBurnerValve> _valves;
        [SerializeField] public GameObject _ventilationFan;
        [SerializeField] public HotelBurnerVentilation _ventilation;

        [Space(10), SerializeField] public ParticleSystem _panSmokeParticle; // 연기 파티클
        [SerializeField] public ParticleSystem _ventilationSmokeParticle; // 연기 파티클

        [Space(10), SerializeField] public AudioClip _sizzlingAudioClip; // 지글지글 효과음
        [SerializeField] public AudioClip _valveAudioClip; // valves 효과음
        [SerializeField] public AudioClip _ventilationAudioClip; // ventilation 효과음

        /// <summary>
        /// These flags are set by the two press handlers and read only by CheckClear.
        /// </summary>
        public bool _isTurnOffValve = false;
        public bool _isTurnOnVentilation = false;

        public HotelBurnerValve _needToTurnOffValve;

        public Sequence _valveSequence;
        public Sequence _ventilationSequence;

        public override string Name => "HotelBurner";
        public override MiniGameType Type => MiniGameType.TurnOffHotelBurner;
        public override string GuideText => "호텔 버너 끄기";


        public override void Init(MiniGameID miniGameID) {
            base.Init(miniGameID);

            foreach (var i in _valves) {
                i.Init(this);
            }

            _ventilation.Init(this);
        }

        public override async UniTask Ready() {
            await base.Ready();


            // 처음에 무조건 켜야지만 SetActive로 시작할 수 있음 
            _ventilation.SetInteractable(false);

            // 자기 자신 트리거 
            _needToTurnOffValve = _valves[0];
            // Every valve except the chosen one is locked, so only _valves[0] can be pressed.
            foreach (var i in _valves) {
                // 2~4번째 잠금 
                if (i != _needToTurnOffValve) {
                    i.SetInteractable(false);
                }
                else {
                    i.SetInteractable(true);
                }
            }


            // Both sequences are rebuilt on each Ready.
            _valveSequence = CreateValveSequence();
            _ventilationSequence = CreateVentilationSequence();

            _panSmokeParticle.Stop();
            _ventilationSmokeParticle.Stop();

            // Only the valve sequence starts here; the vent sequence is never played in this flow,
            // only paused or killed.
            _valveSequence.Play();
        }

        public override void EndMiniGameProcess() {
            _valveSequence?.Kill();
            _ventilationSequence?.Kill();
        }

        public void TurnOffValve() {

            _valveSequence?.Pause();
            _panSmokeParticle.Stop();

            SoundManager.Instance.PlayOneShot(_valveAudioClip);

            _isTurnOffValve = true;
            // The vent is unlocked only after the valve step, which sets the required order: valve
            // first, then vent.
            _ventilation.SetInteractable(true);

            CheckClear();
        }

        public void TurnOnVentilation() {

            _ventilationSequence?.Pause();
            _ventilationSmokeParticle.Stop();

            PlayFanSound();

            // The vent step only counts toward a clear if the valve flag is also set.
            _isTurnOnVentilation = true;

            CheckClear();
        }

        public bool Refresh() {
            CloseGame();
            return true;
        }

        #region 전용 메서드
        /// <summary>
        /// 밸브 시퀀스 생성
        /// </summary>
        public Sequence CreateValveSequence() {
            Sequence sequence = DOTween.Sequence();

            sequence.SetAutoKill(false);
            return sequence;
        }

        /// <summary>
        /// 밸브 시퀀스 재생
        /// </summary>
        public void PlayValveSequence() {
            _valveSequence.Restart();
        }

        /// <summary>
        /// 환풍기 시퀀스 생성
        /// </summary>
        public Sequence CreateVentilationSequence() {
            Sequence sequence = DOTween.Sequence();

            sequence.SetAutoKill(false);

            return sequence;
        }

        /// <summary>
        /// 환풍기 시퀀스 재생
        /// </summary>
        public void PlayVentilationSequence() {
            _ventilationSequence.Restart();
        }

        /// <summary>
        /// 팬 효과음 실행
        /// </summary>
        public void PlayFanSound() {
            SoundManager.Instance.PlayOneShot(_ventilationAudioClip);
        }

        /// <summary>
        /// 밸브를 잠그고 환풍기를 켰으면 게임 종료
        /// </summary>
        public void CheckClear() {
            // Both steps are required. After the valve alone the method returns here, and clearing
            // happens on the later vent press.
            if (_isTurnOffValve == false || _isTurnOnVentilation == false) {
                return;
            }

            _panSmokeParticle.Stop();
            _ventilationSmokeParticle.Stop();

            // Pausing with ?. tolerates a sequence that has not been created.
            _valveSequence?.Pause();
            _ventilationSequence?.Pause();

            // IsClear is set before Calculate runs.
            IsClear = true;
            Calculate();
        }
        #endregion
    }
}
