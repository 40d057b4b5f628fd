namespace Obmelia.PlayScene.MiniGame.SetPoolEnvironment
{
    public partial class SetPoolEnvironment
    {
        // Each play draws new wanted values and starts every gauge at zero
        public override void ResetForPlay()
        {
            foreach (var item in _poolEnvironmentItems.Values)
            {
                // Listeners are cleared first because Refresh calls Init again, which would add a
                // second pair to each button.
                item._increaseButton.onClick.RemoveAllListeners();
                item._decreaseButton.onClick.RemoveAllListeners();
                item._increaseButton.interactable = item._decreaseButton.interactable = true;
            }
            Refresh();
        }
    }
}
