using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene.Event
{
    // The stage background: its tilemaps are shown again when a stage is reset
    public class ExplorerBackground
    {
        public static ExplorerBackground Instance { get; } = new();

        public readonly List<GameObject> Tilemaps = new();

        public void ResetTilemaps()
        {
            Tilemaps.RemoveAll(t => t == null);
            foreach (var tilemap in Tilemaps) tilemap.SetActive(true);
        }
    }
}
