using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Beach.MainSector
{
    public partial class BeachTattooGuy
    {
        public UniTaskVoid? TimeTask;

        // Shows him once the intro of the given index has been played (he appears from then on)
        public async UniTaskVoid TimeBasedShow(int intro)
        {
            // Yields once before checking the intro. TimeTask is cleared at the end so Show can
            // start again.
            await UniTask.Yield();
            if (!GameManager.Instance.Total.IntroChecker.IsNeedPlay(intro)) base.Show();
            else Hide();
            TimeTask = null;
        }
    }
}
