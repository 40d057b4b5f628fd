using System.Collections.Generic;

namespace Obmelia.GameSystem
{
    // The player's app records: game records by ID and the image logs the events gave
    public class AppUser
    {
        public static AppUser Instance { get; } = new();

        readonly Dictionary<int, GamerecordDetails> _records = new();
        public readonly HashSet<EventID> ImageLogs = new();

        public GamerecordDetails GetGamerecordDetails(int id) =>
            _records.TryGetValue(id, out var record) ? record : _records[id] = new GamerecordDetails { Id = id };
    }
}
