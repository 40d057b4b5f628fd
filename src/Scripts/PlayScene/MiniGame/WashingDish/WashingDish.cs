/*
 * Runs the sink minigame. Ready points the handle back at this game, hides the interaction point
 * and fills the water slider to 100. Turning the handle on shows the waterfall, starts a rocking
 * tween and a looping sound, and calls ReadyMiniGameProcess. Each MiniGameLogic call then drains
 * the slider, and the player dies if it empties. EndMiniGameProcess saves the rounded slider value
 * in CurrentFieldIndexOfWaterTC, which WateringPot.Ready loads into its own slider, then empties
 * the slider and shuts the sink.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.MiniGame.WashingDish
{
    public partial class WashingDish : MiniGameBase, IRefreshable
    {
        //===========================================================
        //              BIND PROPERTIES IN INSPECTOR
        //===========================================================
        [Space]
        [SerializeField] public SinkHandle _sinkHandle;
        [SerializeField] public Slider _waterSlider;
        [SerializeField] public Animator _waterFallAnimator;
        
        [Space]
        [SerializeField] public AudioClip _waterFallAudioClip;
        
        //===========================================================
        //                   PRIVATE PROPERTIES
        //===========================================================
        public bool _isTurnOn;//현재 설거지대가 사용중인가?
        public Vector3 _originalHandleRotation;//설거지대 손잡이 최초 위치(객체 회전에 필요함)
        /// <summary>
        /// Holds the rocking tween from HandleMoveSeq. TurnOffHandle kills it, and SinkHandle kills
        /// it before every toggle.
        /// </summary>
        public Sequence _handleSequence;

        
        //===========================================================
        //                    PUBLIC PROPERTIES
        //===========================================================
        public override string Name => "싱크대 수도 다루기";
        public override MiniGameType Type => MiniGameType.WashingDish;
        public override string GuideText => string.Join("\n", 
            "적합한 타이밍에 수도를 멈추세요.");
        /// <summary>
        /// Ready hides the interaction point, so CanSet is false right after Ready.
        /// </summary>
        public override bool CanSet => _sinkHandle._interactPoint.activeSelf;

    
        //===========================================================
        //                    PUBLIC MEHTODS
        //===========================================================
        public override void Init(MiniGameID miniGameID)
        {
            base.Init(miniGameID);
        }

        public override async UniTask Ready()
        {
            await base.Ready();
            
            //제어초점 초기화
            _sinkHandle._interactPoint.SetActive(false);
    
            _sinkHandle.Init(this);
            
            //물량 표시 설정
            _waterSlider.value = 100;

            GuidePanelShow();
        }

        public override void EndMiniGameProcess()
        {
            base.EndMiniGameProcess();
            
            // The value is saved before the slider is zeroed; swapping these two lines would
            // always store 0.
            _miniGameManager.CurrentFieldIndexOfWaterTC = Mathf.RoundToInt(_waterSlider.value);
            _waterSlider.value = 0;
            
            _waterFallAnimator.gameObject.SetActive(false);
            TurnOffHandle();
        }

        public void MiniGameLogic()
        {
            // Each call removes 50 × deltaTime, so starting from 100 the slider empties after
            // about two seconds of per-frame calls.
            _waterSlider.value -= 50f * Time.deltaTime;
            
            if (_waterSlider.value <= 0)
            {
                TurnOffHandle();
                
                // An empty slider counts one death in _dieCount and one through PlayerContents,
                // after the water has been shut off.
                _dieCount++;
                PlayerContents.Ins.Die();
            }
        }


        public void TurnOffHandle()
        {
            _isTurnOn = false;
            _waterFallAnimator.gameObject.SetActive(false);
            
            AudioManager.Ins.SFXStop("pot_water_");
            
            _handleSequence.Kill();
            // If the handle was never turned on, _originalHandleRotation is still zero, and the
            // image snaps to zero rotation.
            _sinkHandle._image.rectTransform.eulerAngles = _originalHandleRotation;
        }

        public void TurnOnHandle()
        {
            _isTurnOn = true;
            _waterFallAnimator.gameObject.SetActive(true);
            
            // The angles are sampled before HandleMoveSeq starts, so TurnOffHandle returns the
            // image to its pose before rocking.
            _originalHandleRotation = _sinkHandle._image.rectTransform.eulerAngles;
            
            if (_miniGameManager._isGuide)
            {
                // Both branches pick the speed the same way and differ only in the
                // PlayerChangeTime floats. With _fieldMaxWaterAmount 0, 1 - 0 clamps to 0.9 and
                // the speed falls between 1.0 and 1.15. With 8, 1 - 2 clamps to 0.1 and the speed
                // falls between 0.2 and 0.35.
                var changeValue = Mathf.Clamp(1 - (_miniGameManager._fieldMaxWaterAmount / 4), 0.1f, 0.9f);
                var randomSpeed = Random.Range(changeValue + 0.1f, changeValue + 0.25f);
                
                _waterFallAnimator.SetFloat("PlayerChangeTimeX", 100);
                _waterFallAnimator.SetFloat("PlayerChangeTimeY", 100);
                _waterFallAnimator.speed = randomSpeed;
            }
            else
            {
                _waterFallAnimator.SetFloat("PlayerChangeTimeX", 1f);
                _waterFallAnimator.SetFloat("PlayerChangeTimeY", 1f);
                var changeValue = Mathf.Clamp(1 - (_miniGameManager._fieldMaxWaterAmount / 4), 0.1f, 0.9f);
                var randomSpeed = Random.Range(changeValue + 0.1f, changeValue + 0.25f);
                _waterFallAnimator.speed = randomSpeed;
            }
            _handleSequence = HandleMoveSeq();

            AudioManager.Ins.SFXPlay("pot_water_", _waterFallAudioClip, true);
            
            ReadyMiniGameProcess();
        }

        public bool Refresh()
        {
            // Refreshing restarts the water flow and always reports success.
            TurnOnHandle();
            return true;
        }

        private void OnApplicationFocus(bool focus)
        {
            // Losing focus ends the game and shuts the water; regaining focus does nothing.
            if (focus) return;
            
            EndMiniGameProcess();
            TurnOffHandle();
        }
        
        
        public Sequence HandleMoveSeq()
        {
            var rData = _sinkHandle._image.rectTransform.localRotation;

            var sequence = DOTween.Sequence();

            // Alternates between two local rotations 4 degrees apart on y, 0.1 seconds each, then
            // pauses 0.1 seconds. With Yoyo and -1 loops it repeats until killed.
            sequence.Append(_sinkHandle._image.rectTransform.DOLocalRotate(
                new Vector3(rData.x , rData.y + 2f, rData.z), 0.1f));
            sequence.Append(_sinkHandle._image.rectTransform.DOLocalRotate(
                new Vector3(rData.x, rData.y - 2f, rData.z), 0.1f));
            sequence.AppendInterval(0.1f);

            sequence.SetLoops(-1, LoopType.Yoyo);
            sequence.SetAutoKill(true);
            sequence.Play();

            return sequence;
        }
    }
}
