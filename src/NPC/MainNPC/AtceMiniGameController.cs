using System.Threading;

namespace Obmelia.PlayScene.Shrine.MainSector
{
    // Drives the shrine NPCs' first walk; once it is cancelled (done) the NPCs may play their own animations.
    public class AtceMiniGameController : Singleton<AtceMiniGameController>
    {
        public CancellationTokenSource InitialNpcMovementTokenSource { get; set; } = new();
    }
}
