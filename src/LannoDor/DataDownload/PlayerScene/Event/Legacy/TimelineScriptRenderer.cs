using System;
using Cysharp.Threading.Tasks;

namespace Obmelia.PlayScene.Event
{
    // Shows a line of an event's script: the scenario label "<event>_<label>"; the handle tells whether it still plays
    public static class TimelineScriptRenderer
    {
        public class Dialogue
        {
            public bool IsPlaying { get; set; }
        }

        public static UniTask<Dialogue> Render(EventID eventID, string label, Action onEnd)
        {
            var dialogue = new Dialogue { IsPlaying = ScenarioManager.Instance != null };
            if (dialogue.IsPlaying) Play().Forget();
            else onEnd?.Invoke();
            return UniTask.FromResult(dialogue);

            async UniTaskVoid Play()
            {
                await ScenarioManager.Instance.StartScenario($"{eventID}_{label}");
                dialogue.IsPlaying = false;
                onEnd?.Invoke();
            }
        }
    }
}
