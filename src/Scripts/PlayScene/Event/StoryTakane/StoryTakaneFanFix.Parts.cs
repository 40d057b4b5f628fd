using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    public partial class StoryTakaneFanFix
    {
        public bool _IsPlaying;

        // One scene of the event: its scenario label <event>_<step>
        public async UniTask Dialogue(int step)
        {
            _IsPlaying = true;
            if (ScenarioManager.Instance != null) await ScenarioManager.Instance.StartScenario($"{EventID}_{step}");
        }
    }
}
