/*
 * Starts the Sawako_FurikoshiSatoru mini-game and returns its result; the result is false, and
 * nothing starts, when there is no MiniGameManager.
 */
using Cysharp.Threading.Tasks;
using Obmelia.PlayScene;

namespace Obmelia.GameComponent
{
    // The little pot's watering: the WateringPot mini-game.
    public class MiniGameFlow_SawakoFurikoshiSatoru
    {
        public static MiniGameFlow_SawakoFurikoshiSatoru Instance { get; } = new();

        public async UniTask<bool> Execute() =>
            MiniGameManager.Instance != null && await MiniGameManager.Instance.StartMiniGame(MiniGameID.Sawako_FurikoshiSatoru);
    }
}
