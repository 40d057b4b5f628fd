/*
 * Icons are resolved as sprite paths under the Resources Icons folder, and mini-game completion is
 * exposed as a read-only map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Obmelia.PlayScene
{
    // Game data shortcuts: item icons (Resources/Icons) and the clear state of the mini-games.
    public static class GD
    {
        public class ObserverState
        {
            /// <summary>
            /// Builds a new dictionary from the save data on every read, so each access copies the
            /// whole mini-game table.
            /// </summary>
            public IReadOnlyDictionary<MiniGameID, bool> MiniGameClear =>
                DataRepositoryManager.Instance.GetMiniGameDatas().ToDictionary(pair => pair.Key, pair => pair.Value.IsComplete);
        }

        public static ObserverState ObserverData { get; } = new();

        public static Sprite GetIcon(string iconName) => Resources.Load<Sprite>($"Icons/{iconName}");

        /// <summary>
        /// An enum key loads the sprite named exactly like its member, Icons/&lt;member name&gt;.
        /// </summary>
        public static Sprite GetIcon(Enum iconKey) => GetIcon(iconKey.ToString());
    }
}
