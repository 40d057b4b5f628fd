/*
 * Runs event scenes through one shared instance. AdvPlay joins scenario and label into one label,
 * passes it to the scenario manager when one exists, and then counts the run in the displayer's
 * Progress. AdvPlayNoWait and GoTo start the same run without waiting for it.
 */
using System.Threading;
using Cysharp.Threading.Tasks;
using Obmelia;

namespace ADV
{
    // The event scenes' text player: a scenario's label is the Utage label <scenario>_<label>
    public class ADV_Main
    {
        public static ADV_Main Instance { get; } = new();

        public readonly bool InitSet = true;
        public readonly TextWindow ADVText = new();
        public string CurrentLabel;

        public class TextWindow
        {
            public readonly TextDisplayer _textDisplayer = new();
        }

        // Counts the texts shown so far
        public class TextDisplayer
        {
            public int Progress;
        }

        public async UniTask AdvPlay(string scenario, string label, bool initSet, CancellationToken ct)
        {
            // Scenario "A" with label "B" gives "A_B".
            CurrentLabel = $"{scenario}_{label}";
            if (ScenarioManager.Instance != null) await ScenarioManager.Instance.StartScenario(CurrentLabel, ct);
            // Reached only after the scenario returns without throwing, so a cancelled run leaves
            // Progress unchanged. Without a scenario manager it still counts.
            ADVText._textDisplayer.Progress++;
        }

        public UniTask AdvPlayNoWait(string scenario, string label, bool initSet, CancellationToken ct)
        {
            AdvPlay(scenario, label, initSet, ct).Forget();
            return UniTask.CompletedTask;
        }

        public void GoTo(string scenario, string label) => AdvPlay(scenario, label, InitSet, CancellationToken.None).Forget();
    }
}
