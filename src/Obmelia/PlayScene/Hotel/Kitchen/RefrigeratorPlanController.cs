using System;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Hotel.Kitchen
{
    // The refrigerator chore: the opened refrigerator's confirmed click plays the tool's mini-game; once cleared it is closed
    [Serializable]
    public class RefrigeratorPlanController
    {
        public HotelRefrigerator _hotelRefrigerator;

        public void SubscribeObserver() => _hotelRefrigerator._clickCallback += () => Play().Forget();

        public async UniTaskVoid Play()
        {
            // The ID is captured here because Run resets it to None.
            var miniGameID = ToolMiniGameRunner.ID;
            if (!await ToolMiniGameRunner.Run()) return;
            // The refrigerator closes only after a clear. Any other result leaves it open for
            // another try.
            _hotelRefrigerator._openedHotelRefrigerator.Hide();
            _hotelRefrigerator._normalHotelRefrigerator.Show();
            _hotelRefrigerator.OnMiniGameCleared(miniGameID);
        }
    }
}
