using System.Collections.Generic;

namespace Score
{
    // The scene scores the player has earned, by scene code; a code counts once ("safe" against repeats).
    public class ScoreController
    {
        public readonly Dictionary<string, string> _scores = new();

        public bool AddScoreNormalSafe(string code, string name) => _scores.TryAdd(code, name);

        public bool HasScore(string code) => _scores.ContainsKey(code);
    }
}
