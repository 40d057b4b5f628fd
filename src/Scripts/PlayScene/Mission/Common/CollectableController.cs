using Cysharp.Threading.Tasks;
using Obmelia;
using Obmelia.PlayScene;
using PelleTec.Util;
using PelleTec.Util.Puzzle;

namespace PelleTec.Data
{
    // Tells the missions when the task they sent the player to is done: a mini-game cleared, a mission spot visited
    public class CollectableController
    {
        public void StartDetectComplete(MiniGameID miniGameID)
        {
            bool done = false;
            MiniGameManager.Instance?.OnMiniGameClear.Subscribe(new Observer<MiniGameID> { _name = nameof(CollectableController), _action = id =>
            {
                if (done || id != miniGameID) return;
                done = true;
                MissionUtil.DetectComplete(new CollectableID(SpotID.None, id));
            } });
        }

        public async void StartDetectComplete(SpotData spotData)
        {
            await UniTask.WaitUntil(() => DataRepositoryManager.Instance.GetSpotData(spotData.SpotID)?.Visited == true);
            MissionUtil.DetectComplete(new CollectableID(spotData.SpotID, MiniGameID.None));
        }
    }
}
