using System.Collections.Generic;

namespace Obmelia.UI.Tutorial
{
    // The guide steps the player has been shown, each once
    public class Guide
    {
        public enum ID { ShrineMessy_WatchCleaning, ShrineMessy_SwordCleaning }

        public readonly HashSet<ID> _progressed = new();

        public bool TryProgress(ID id) => _progressed.Add(id);
    }
}
