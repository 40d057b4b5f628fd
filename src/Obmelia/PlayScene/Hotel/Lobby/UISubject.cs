using UnityEngine;

namespace Obmelia.PlayScene.Hotel.Lobby
{
    // The hotel UI's notices: a box object was spawned
    public class UISubject
    {
        public static UISubject Instance { get; } = new();

        /// <summary>
        /// There is no replay: only subscribers already listening get a spawned box.
        /// </summary>
        public readonly R3.Subject<Transform> BoxObjectSpawnListNotify = new();
    }
}
