/*
 * Keeps priority-tagged targets and, after each add or remove, lights those at the highest
 * priority and unlights the rest.
 */
using System.Collections.Generic;
using System.Linq;

namespace SH.UI
{
    // The lit objects, by priority: only the highest priority ones are lit
    public class HighlightableHandler
    {
        public static readonly HighlightableHandler Instance = new();

        public readonly List<(int Priority, IHighlightable Target)> _highlightables = new();

        public void AddHighlightable(int priority, IHighlightable highlightable)
        {
            _highlightables.Add((priority, highlightable));
            Refresh();
        }

        public void RemoveHighlightable(IHighlightable highlightable)
        {
            _highlightables.RemoveAll(h => h.Target == highlightable);
            // Unlit here because Refresh only touches targets still in the list.
            highlightable.IsHighlighted = false;
            Refresh();
        }

        void Refresh()
        {
            var top = _highlightables.Count == 0 ? 0 : _highlightables.Max(h => h.Priority);
            // Ties all light: priorities 1, 3, 3 leave both 3s lit and the 1 dark.
            foreach (var (priority, target) in _highlightables) target.IsHighlighted = priority == top;
        }
    }
}
