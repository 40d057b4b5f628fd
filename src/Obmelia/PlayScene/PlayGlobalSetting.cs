using UnityEngine;

namespace Obmelia.PlayScene
{
    // Global switches of the play scene: while a window holds the input, the player's world actions are off
    public class PlayGlobalSetting
    {
        public static PlayGlobalSetting _instance = new();

        /// <summary>
        /// Counts the windows holding the input. Input is on only when the count is zero.
        /// </summary>
        public int _inActionCount;

        public bool IsActionInput => _inActionCount == 0;

        public void InActionInput() => _inActionCount++;

        /// <summary>
        /// Clamped at 0, so an extra release cannot push the count below zero.
        /// </summary>
        public void ActionInput() => _inActionCount = Mathf.Max(0, _inActionCount - 1);
    }
}
