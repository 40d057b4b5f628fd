using System;

namespace Obmelia.PlayScene.Hotel
{
    // Listens for a mini-game's clear (the game's MiniGameEvent.Complete, filtered to that mini-game)
    public static class Messenger<T>
    {
        /// <summary>
        /// The listener receives the MiniGameID, so one handler can serve several mini-games.
        /// </summary>
        public static void AddListener(MiniGameID finished, Action<MiniGameID> listener) =>
            Observer.Subscribe(MiniGameEvent.Complete, finished, listener);
    }
}
