using UnityEngine;
using UnityEngine.EventSystems;

namespace Obmelia.PlayScene.MiniGame.FillTubeAir
{
    // Each press and release of the pump handle pushes air into the tube; a full tube clears the game
    public partial class FillTubeAir
    {
        [SerializeField] public float _pumpAmount = 0.25f;

        public bool _isActive => Interactable;

        public void PumpAir()
        {
            if (!_isTurnOn || !Interactable) return;
            TurnOffHandle();
            _airFillAmount = Mathf.Min(1f, _airFillAmount + _pumpAmount);
            if (_airFillAmount >= 1f) ClearMiniGame();
        }

        public override void ResetForPlay()
        {
            _airFillAmount = 0f;
            _isTurnOn = false;
        }
    }

    public partial class TubeAirInjector : IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData) => _fillTubeAir.PumpAir();
    }
}
