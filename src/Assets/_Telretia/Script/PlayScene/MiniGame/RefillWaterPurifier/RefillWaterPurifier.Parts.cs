namespace Obmelia.PlayScene.MiniGame.RefillWaterPurifier
{
    public partial class RefillWaterPurifier
    {
        // The empty barrel sits on the purifier again, the full one waits beside it
        public override void ResetForPlay()
        {
            _isEmptyBarrelSet = false;
            _isWaterBarrelSet = false;
            Refresh();
        }
    }
}
