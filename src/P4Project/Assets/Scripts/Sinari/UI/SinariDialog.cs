using Cysharp.Threading.Tasks;
using Obmelia;

namespace Sinari.UI
{
    // A numbered line of the Sinari stories, played as the scenario label Dialog_<number> (the speaker is in the label)
    public class SinariDialog
    {
        public bool IsOpen;
        public string Label;

        public SinariDialog Create(SinariEnums.CharacterID speaker, string id) => Create(speaker, "Dialog", id);

        public SinariDialog Create(SinariEnums.CharacterID speaker, string kind, string id)
        {
            Label = $"{kind}_{id}";
            IsOpen = true;
            Run().Forget();
            return this;
        }

        async UniTaskVoid Run()
        {
            if (ScenarioManager.Instance != null) await ScenarioManager.Instance.StartScenario(Label);
            IsOpen = false;
        }

        public UniTask CastUniTask() => UniTask.WaitWhile(() => IsOpen);
    }
}
