using System;
using System.Linq;
using Random = UnityEngine.Random;

namespace Obmelia.PlayScene.MiniGame.EnterPassword
{
    public partial class EnterPassword
    {
        // A new code of as many digits as there are password cells (6)
        public string GetRandomPassword() =>
            string.Concat(Enumerable.Range(0, _passwordTexts != null && _passwordTexts.Count > 0 ? _passwordTexts.Count : 6).Select(_ => Random.Range(0, 10)));

        // Each round starts on a cleared keypad with a new code
        public override void ResetForPlay() => Refresh();
    }

    // Signals sent to the scene (e.g. the warehouse background reacts to the opened door)
    public static class KISignal
    {
        public static event Action<string, (string key, object value)[]> OnSignal;

        public static void SendWithParameters(string name, params (string key, object value)[] parameters) => OnSignal?.Invoke(name, parameters);
    }
}
