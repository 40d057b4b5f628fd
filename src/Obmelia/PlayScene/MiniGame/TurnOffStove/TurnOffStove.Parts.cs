namespace Obmelia.PlayScene.MiniGame.TurnOffStove
{
    public partial class TurnOffStove
    {
        // The fish sizzles again and the button can be pressed
        public override void ResetForPlay()
        {
            // Undoes OnTurnOffButtonDown and HideFish: the button is green again and accepts
            // clicks.
            _turnOffButton.enabled = true;
            _turnOffButtonImage.sprite = _greenImage;
            _fishImage.gameObject.SetActive(true);
            _smokeParticle.gameObject.SetActive(true);
        }
    }
}
