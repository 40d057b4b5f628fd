using UnityEngine;
using UnityEngine.UI;

namespace Obmelia.PlayScene.MiniGame.WateringPot
{
    // Press the kettle to pour, press again to stop: the plant must get the water it needs (rounded), no more, no less.
    // Pouring until the pot is full (the gauge's top) stops by itself.
    public partial class WateringPot
    {
        [SerializeField] public Text _needText;
        public int _needWater;

        // A press on the kettle starts the pour, the next one stops it
        public void Damage()
        {
            if (_isEnd) return;
            if (_isWatering) _kettle._onTouchExit.Invoke();
            else _kettle._onTouchDown.Invoke();
        }

        public override void ResetForPlay()
        {
            _kettle.Init(this);
            _kettle._onTouchDown.RemoveAllListeners();
            _kettle._onTouchExit.RemoveAllListeners();
            _kettle._onTouchExit.AddListener(JudgeWater);
            _isWatering = false;
            _miniGameManager._fieldMaxWaterAmount = _waterSlider.maxValue;
            _needWater = Random.Range(Mathf.CeilToInt(_waterSlider.maxValue / 2f), Mathf.FloorToInt(_waterSlider.maxValue));
            _needText.text = _needWater.ToString();
        }

        // The pour stops: a wrong amount loses the round
        public void JudgeWater()
        {
            if (_isWatering && Mathf.RoundToInt(_waterSlider.value) != _needWater) Die();
        }

        public void Update()
        {
            if (!_isWatering || _isEnd) return;
            if (_waterSlider.value >= _miniGameManager._fieldMaxWaterAmount) JudgeWater();
            MiniGameLogic();
        }
    }
}
