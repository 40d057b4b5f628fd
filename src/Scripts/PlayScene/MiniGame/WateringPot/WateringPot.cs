/*
 * Runs the watering minigame. Ready subscribes to the kettle's touch-down and touch-exit events
 * and loads the slider from CurrentFieldIndexOfWaterTC, which WashingDish.EndMiniGameProcess
 * writes. It also turns on the manager's WaterTestMode. Touching the kettle starts a pour that
 * MiniGameLogic raises toward _fieldMaxWaterAmount. Leaving the kettle, or filling up, calls
 * StopWatering, which publishes the amount to WaterTC, judges the pour against
 * NeedRunningWaterAmount and ends the game. EndMiniGameProcess then advances the watering index,
 * starts any remaining water and turns test mode off.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.MiniGame.WateringPot
{
    public partial class WateringPot : MiniGameBase, IRefreshable
    {
        //===========================================================
        //              BIND PROPERTIES IN INSPECTOR
        //===========================================================
        [Space]
        [SerializeField] public Kettle _kettle;
        [SerializeField] public Slider _waterSlider;
        [SerializeField] public Animator _waterAnimator;
        
        [Space]
        [SerializeField] public AudioClip _waterFallAudioClip;
        

        //===========================================================
        //                   PRIVATE PROPERTIES
        //===========================================================
        public bool _isWatering;//현재 물을 붓는 상태인가?
        public Vector3 _originalKettleRotation;//주전자 최초 위치(객체 회전에 필요함)
        /// <summary>
        /// Holds the shake tween from KettleMoveSeq. StartWatering replaces it and StopWatering
        /// kills it.
        /// </summary>
        public Sequence _kettleSequence;



        //===========================================================
        //                    PUBLIC PROPERTIES
        //===========================================================
        public override string Name => "화분에 물주기";
        public override MiniGameType Type => MiniGameType.WateringPlant;
        public override string GuideText => string.Join("\n",
            "적합한 속도의 옆으로 물주기.",
            "식물의 상태에 따라 필요한 물의 양이 다릅니다.");
        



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
            
            _kettle._onTouchDown.AddListener(OnTouchDown);
            _kettle._onTouchExit.AddListener(OnTouchExit);

            //물량 표시 설정
            _waterSlider.value = _miniGameManager.CurrentFieldIndexOfWaterTC;
            _miniGameManager.FieldWaterSliderUpdate();
            _miniGameManager.WaterTestMode = true;

            _miniGameManager._wateringCan._findPoint.SetActive(false);

            _miniGameManager._waterTimeBar.gameObject.SetActive(false);

            GuidePanelShow();
        }

        public override void EndMiniGameProcess()
        {
            base.EndMiniGameProcess();
            
            // With CurrentFieldIndexOfWaterTC at 0, the remainder is 1 - 1 = 0 and no remaining
            // water starts. At the full amount it is 1 - 0 = 1, and StartRemainWater gets a value
            // between 0.75 and 1.
            var remain = 1f - (_miniGameManager.FieldMaxWaterAmount - _miniGameManager.CurrentFieldIndexOfWaterTC)/ _miniGameManager.FieldMaxWaterAmount;
            
            _miniGameManager.SetNextWateringIndex();
            
            if(remain > 0)
                _miniGameManager.StartRemainWater(
                    _miniGameManager.PreparePlantData,
                    UnityEngine.Random.Range(
                        remain * 0.75f,
                        remain));

            
            _waterAnimator.gameObject.SetActive(false);
            StopWatering();
            
            _miniGameManager._wateringCan._findPoint.SetActive(false);
            _miniGameManager.WaterTestMode = false;
        }

        private void OnTouchDown()
        {
            StartWatering();
        }

        private void OnTouchExit()
        {
            StopWatering();
        }

        public void MiniGameLogic()
        {
            // Reaching the field maximum stops the pour through StopWatering, which scores the
            // pour and ends the game if one is in progress.
            if (_waterSlider.value >= _miniGameManager._fieldMaxWaterAmount)
            {
                SetCapability(false);
        
                //물음양 채웠으면 사운만 종료
                StopWatering();
                return;
            }

            // Each call adds 4 × deltaTime, about 4 units per second with per-frame calls.
            _waterSlider.value += Time.deltaTime * 4f;
        }

        public void StopWatering()
        {
            // The amount is read before any reset, so WaterTC gets the poured amount even though
            // the slider is cleared.
            var needWaterAmount = Mathf.RoundToInt(_waterSlider.value);
            
            if (_isWatering == false)
                _waterSlider.value = 0;
            _miniGameManager.WaterTC = needWaterAmount;
            
            if (_isWatering == false)
                return;
            
            // The (float) cast keeps the fraction fractional: 5 of 10 gives 0.5.
            _miniGameManager._waterCleanMask.fillAmount = (float)needWaterAmount 
                / _miniGameManager.FieldMaxWaterAmount;
            
            _isWatering = false;
            _waterAnimator.gameObject.SetActive(false);
            
            AudioManager.Ins.SFXStop("pot_water_");
            AudioManager.Ins.BellChime("finish");
            
            // The tween is killed before the saved angles are restored, so it cannot turn the
            // kettle again afterwards.
            _kettleSequence.Kill();
            _kettle._rectTransform.localEulerAngles = _originalKettleRotation;

            //적절한 속도가 아닌 경우 감점
            if (IsWateringRunningFast() == false || IsWateringRunningSlow())
            {
                _dieCount++;
                PlayerContents.Ins.Die();
            }
            _waterSlider.value = 0;

            SetCapability(false);
            EndMiniGame();
        }

        public void StartWatering()
        {
            _waterSlider.value = 0;
            _isWatering = true;
            _waterAnimator.gameObject.SetActive(true);
            // The angles are saved before the shake begins, so StopWatering returns the kettle to
            // its resting pose.
            _originalKettleRotation = _kettle._rectTransform.localEulerAngles;

            if (_miniGameManager._isGuide)
            {
                _waterAnimator.SetFloat("PlayerChangeTimeX", 100);
                _waterAnimator.SetFloat("PlayerChangeTimeY", 100);
                // Guide mode pours at a fixed speed of 3. Otherwise the speed is drawn as in the
                // sink game, for example between 0.2 and 0.35 when _fieldMaxWaterAmount is 8.
                _waterAnimator.speed = 3f;
            }
            else
            {
                _waterAnimator.SetFloat("PlayerChangeTimeX", 1f);
                _waterAnimator.SetFloat("PlayerChangeTimeY", 1f);
                var changeValue = Mathf.Clamp(1 - (_miniGameManager._fieldMaxWaterAmount / 4), 0.1f, 0.9f);
                var randomSpeed = Random.Range(changeValue + 0.1f, changeValue + 0.25f);
                _waterAnimator.speed = randomSpeed;
            }

            _kettleSequence.Kill();
            _kettleSequence = KettleMoveSeq();
            
            AudioManager.Ins.SFXPlay("pot_water_", _waterFallAudioClip, true);
            
            SetCapability(true);

            ReadyMiniGameProcess();
        }

        /// <summary>
        /// 얼마나 흐르면 되는지
        /// </summary>
        /// <returns></returns>
        private float NeedRunningWaterAmount()
        {
            // With _fieldMaxWaterAmount 0 the clamp gives 0.9 and about 10 units are needed; with
            // 8 it gives 0.1 and about 90 are needed.
            var changeValue = Mathf.Clamp(1 - (_miniGameManager._fieldMaxWaterAmount) / 4, 0.1f, 0.9f);
            return (100 - (100 * changeValue));
        }

        /// <summary>
        /// 적절한 속도인가
        /// </summary>
        /// <returns></returns>
        private bool IsWateringRunningFast()
        {
            //얼마나 흘려보냈냐 ÷ 설정된 바 length
            var currentWater = _waterSlider.value;
            // A pour of 0 makes this float division infinite, which counts as fast and not as
            // slow.
            return (NeedRunningWaterAmount() / currentWater) > 0.85f;
        }

        /// <summary>
        /// 적절한 속도보다 느림
        /// </summary>
        /// <returns></returns>
        private bool IsWateringRunningSlow()
        {
            var currentWater = _waterSlider.value;
            // For example, needing 10 with 5 poured gives 2, which is under 3.
            return (NeedRunningWaterAmount() / currentWater) < 3;
        }

        //===========================================
        //                물 주전자
        //===========================================
        public Sequence KettleMoveSeq()
        {
            var rData = _kettle._rectTransform.localRotation;

            var sequence = DOTween.Sequence();

            // Alternates between two local rotations 6 degrees apart on y, 0.1 seconds each, then
            // pauses 0.1 seconds. It yoyo-loops until killed.
            sequence.Append(_kettle._rectTransform.DOLocalRotate(new Vector3(rData.x , rData.y + 3, rData.z), 0.1f));
            sequence.Append(_kettle._rectTransform.DOLocalRotate(new Vector3(rData.x, rData.y - 3, rData.z), 0.1f));
            sequence.AppendInterval(0.1f);

            sequence.SetLoops(-1, LoopType.Yoyo);
            sequence.SetAutoKill(true);
            sequence.Play();

            return sequence;
        }

        public bool Refresh()
        {
            // Restarts remaining water for the pending plant's field type at 75 to 100 percent of
            // the sink's current percentage, passes true, and always reports success.
            _miniGameManager.StartRemainWater(
                _miniGameManager.PreparePlantData.FieldType,
                UnityEngine.Random.Range(
                    PlayerContents.Ins.SinkWashingDish.CurrentPercentage * 0.75f,
                    PlayerContents.Ins.SinkWashingDish.CurrentPercentage),
                true);
            
            return true;
        }

        private void OnApplicationFocus(bool focus)
        {
            // Losing focus winds the game down. EndMiniGameProcess already calls StopWatering, so
            // the extra call finds _isWatering false.
            if (focus) return;
            
            EndMiniGameProcess();
            StopWatering();
        }
    }
}
