using UnityEngine;

namespace Obmelia.PlayScene.MiniGame.WashingDish
{
    // The water runs while the tap is open and the basin drains; closing the tap at a low level (dishes rinsed) clears,
    // letting it run dry fails
    public partial class WashingDish
    {
        [SerializeField] public float _targetWaterLevel = 30f;
        public bool _wasTurnedOn;

        public void Update()
        {
            if (!Interactable || _isEnd) return;
            if (_isTurnOn)
            {
                _wasTurnedOn = true;
                MiniGameLogic();
            }
            else if (_wasTurnedOn)
            {
                _wasTurnedOn = false;
                if (_waterSlider.value > 0f && _waterSlider.value <= _targetWaterLevel) ClearMiniGame();
            }
        }

        public override void ResetForPlay() => _wasTurnedOn = false;
    }
}
