using System.Collections.Generic;

namespace Sinari.UI
{
    // Numbered story flags (13: Asami's first story has been seen)
    public class FlagSet
    {
        readonly HashSet<int> _flags = new();

        public bool GetFlags(int index) => _flags.Contains(index);

        public void SetFlags(int index, bool on)
        {
            if (on) _flags.Add(index);
            else _flags.Remove(index);
        }
    }
}
