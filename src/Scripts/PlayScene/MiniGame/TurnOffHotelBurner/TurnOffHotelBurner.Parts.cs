/*
 * Resets the valve and ventilation flags so each new round starts untouched.
 */
namespace Obmelia.PlayScene.MiniGame.TurnOffHotelBurner
{
    public partial class TurnOffHotelBurner
    {
        public override void ResetForPlay()
        {
            _isTurnOffValve = false;
            _isTurnOnVentilation = false;
        }
    }
}
