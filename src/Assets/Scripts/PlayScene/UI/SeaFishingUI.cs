/*
 * Sea variant of the fishing screen. Closing clears the Fishing reference before the base
 * fade-out, and a close request calls Pause on the scene's PauseCoreSystem before the base cancel
 * attempt.
 */
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene
{
    public class SeaFishingUI : FishingUI
    {
        public override async UniTask OpenUI()
        {
            await base.OpenUI();
            await UniTask.WhenAll(
                    );
        }
        public override async UniTask CloseUI()
        {
            _fishing = null;

            await UniTask.WhenAll(
                );
            await base.CloseUI();
        }
        public override void OnCloseRequest()
        {
            FindObjectOfType<PauseCoreSystem>().Pause();
            base.OnCloseRequest();
        }
    }
}
