using System.Collections.Generic;

namespace Sinari.UI
{
    // Numbered story flags (13: Asami's first story has been seen), numbered levels, and whether busy figures let events in
    public class FlagSet
    {
        public readonly HashSet<int> _flags = new();
        readonly Dictionary<int, int> _levels = new();
        public bool AcceptBusyEvent;

        public bool GetFlags(int index) => _flags.Contains(index);

        public int GetLevel(int index) => _levels.TryGetValue(index, out var level) ? level : 0;
    }
}
