using System.Collections.Generic;

namespace Obmelia.GameSystem
{
    // The backlog of the event lines: text and speaker
    public class LogUiManager
    {
        public static LogUiManager Instance { get; } = new();

        public readonly List<(string text, string name)> Entries = new();

        public void Add(string text, string name = null) => Entries.Add((text, name));
    }
}
