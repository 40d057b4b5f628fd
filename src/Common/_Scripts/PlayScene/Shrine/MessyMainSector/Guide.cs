/*
 * Keeps in two sets which guide steps and timed guides have begun; TryProgress is true only when
 * an ID is first added, so each step is shown once.
 */
using System.Collections.Generic;

namespace Obmelia.UI.Tutorial
{
    // The guide steps the player has been shown, each once
    public class Guide
    {
        public enum ID { ShrineMessy_WatchCleaning, ShrineMessy_SwordCleaning, ShrineBlacksmith_HowToMakeRing }

        public readonly HashSet<ID> _progressed = new();

        public bool TryProgress(ID id) => _progressed.Add(id);
        public readonly HashSet<TimelyGuide.ID> _timelyStarted = new();
        /// <summary>
        /// Records the ID and completes at once; a repeated ID changes nothing.
        /// </summary>
        public Cysharp.Threading.Tasks.UniTask StartTimelyGuide(TimelyGuide.ID id) { _timelyStarted.Add(id); return Cysharp.Threading.Tasks.UniTask.CompletedTask; }
    }
}
