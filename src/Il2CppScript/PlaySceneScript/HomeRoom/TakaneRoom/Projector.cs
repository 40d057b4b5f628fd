using System.Collections.Generic;
using UnityEngine;

namespace Obmelia.PlayScene.Home.TakaneRoom
{
    // The room's light: it follows the closest of the registered players (Takane, or the event window).
    public class Projector
    {
        public static Projector instance { get; } = new();

        public readonly List<Transform> _players = new();

        public Transform Target => _players.Count > 0 ? _players[^1] : null;

        public void RegisterClosestPlayer(Transform player)
        {
            _players.RemoveAll(p => p == null);
            if (player != null && !_players.Contains(player)) _players.Add(player);
        }

        public void UnregisterClosestPlayer(Transform player) => _players.Remove(player);
    }
}
