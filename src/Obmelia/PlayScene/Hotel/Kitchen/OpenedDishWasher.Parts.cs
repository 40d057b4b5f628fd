namespace Obmelia.PlayScene.Hotel.Kitchen
{
    public partial class OpenedDishWasher : ITimelyRefresh
    {
        // Runs the washer's program (its mini-game); once cleared the dishes are clean until the next day
        public async void RunDishWasher()
        {
            // A run that is not cleared leaves the flag set, so the next click runs the washer
            // again.
            if (!await _dishWasher.WorkAsync()) return;
            PlayDataProxy.Instance.NeedDishWasherRun.Value = false;
        }

        public void RefreshTimely() { }

        // each day's dishes wait in the washer
        public void RefreshDaily() => PlayDataProxy.Instance.NeedDishWasherRun.Value = true;
    }
}
