using System.Collections.Generic;

namespace Obmelia.PlayScene
{
    // What the player knows about a spot's character: its info levels unlock one after another.
    public class SpotInfoData
    {
        public SpotID SpotID;
        public CharacterID CharacterID;
        public string Portrait;
        public string Name;
        public DialogueID DialogueID;
        /// <summary>
        /// Each level is held once. The Try methods return false when the level was already there,
        /// or when the previous level is still locked.
        /// </summary>
        public readonly HashSet<int> _unlockedLevels = new();

        public bool IsUnlocked(int level) => _unlockedLevels.Contains(level);

        // Unlocks the first level when it still is locked.
        public bool TryUnlockTopLevel(int level) => _unlockedLevels.Add(level);

        // Unlocks the level after the given one, which must be unlocked.
        public bool TryUnlockNextLevel(int level) => IsUnlocked(level) && _unlockedLevels.Add(level + 1);
    }
}
