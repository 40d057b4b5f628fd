using System;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Hotel.Kitchen
{
    // The burner chore: the dirty pan's confirmed click plays the tool's mini-game; once cleared the dirty pan is put away
    [Serializable]
    public class PanPlanController
    {
        public HotelPan _hotelPan;

        public void SubscribeObserver() => _hotelPan._clickCallback += () => Play().Forget();

        public async UniTaskVoid Play()
        {
            // The ID is read before Run clears it, so OnMiniGameCleared receives the game that was
            // actually played.
            var miniGameID = ToolMiniGameRunner.ID;
            if (!await ToolMiniGameRunner.Run()) return;
            // The pan is put away only after a clear. Any other result leaves it dirty and
            // clickable for another try.
            _hotelPan._dirtyHotelPan.Hide();
            _hotelPan.OnMiniGameCleared(miniGameID);
        }
    }
}
