using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene
{
    public partial class PeepUI
    {
        // Closing the window leaves the peep
        public override UniTask CloseUI()
        {
            _peep.Exit();
            return UniTask.CompletedTask;
        }
    }
}
