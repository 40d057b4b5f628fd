using System.Collections.Generic;
using System.Linq;

namespace Obmelia.PlayScene.Manager
{
    // Evaluates conditions (Conditional, built from predicates) and keeps the last result of each checked one.
    public static class ConditionalHandler
    {
        public static readonly Dictionary<Conditional, bool> _results = new();

        public static void CheckConditional(Conditional condition) => _results[condition] = condition.Evaluate();

        public static bool GetResult(Conditional condition) =>
            _results.TryGetValue(condition, out var result) ? result : condition.Evaluate();

        // Ready-made conditions of the play scene.
        public static class ConditionalObmeliaManager
        {
            public static ConditionBuilder Builder => new();
        }

        public class ConditionBuilder
        {
            public readonly List<System.Func<bool>> _predicates = new();

            public ConditionBuilder Create()
            {
                _predicates.Clear();
                return this;
            }

            // The mini-games of the sector have been unlocked (at least one is available).
            public ConditionBuilder UnlockSectorMiniGame(int sectorID)
            {
                _predicates.Add(() =>
                {
                    var manager = MiniGameManager.Instance;
                    return manager != null && manager._miniGames != null && manager._miniGames.Keys
                        .Any(id => manager.GetMiniGameSpotAndSector(id).Item2 == sectorID && manager.IsAvailable(id));
                });
                return this;
            }

            public Conditional Build()
            {
                var predicates = _predicates.ToList();
                return new Conditional.Builder(new Conditional.Predicate(() => predicates.All(p => p()))).Build();
            }
        }
    }
}
