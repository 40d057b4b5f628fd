using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Content.Fishing
{
    // Plays the scenario scenes of a content one after the other (the boat trip of the sea fishing)
    public class NovelPlayer : Singleton<NovelPlayer>
    {
        public static NovelPlayer I => Instance;

        public async UniTask PlayAsync(string[] scenarioNames)
        {
            foreach (var name in scenarioNames) await ScenarioManager.Instance.StartScenario(name);
        }
    }
}
