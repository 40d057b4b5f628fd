using System;
using Cysharp.Threading.Tasks;
using Obmelia;

namespace ValvoMex.PlayScene.Dialogue
{
    // A dialogue branch: its start task runs, then its scenario label plays
    public class Branch
    {
        public readonly string Label;
        Action _startTask;

        public Branch(string label) => Label = label;

        public Branch SetStartTask(Action startTask)
        {
            _startTask = startTask;
            return this;
        }

        public async UniTask Play()
        {
            _startTask?.Invoke();
            if (ScenarioManager.Instance != null) await ScenarioManager.Instance.StartScenario(Label);
        }
    }
}
