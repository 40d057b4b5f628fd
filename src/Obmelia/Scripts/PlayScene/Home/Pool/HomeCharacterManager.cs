/*
 * Lazily creates one HomeCharacter for each CharacterID and returns that same object on later
 * calls.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene.Home.Pool
{
    public class HomeCharacterManager
    {
        public static HomeCharacterManager Instance { get; } = new();

        public readonly Dictionary<CharacterID, HomeCharacter> _characters = new();

        /// <summary>
        /// A miss adds a new entry, so the dictionary only grows.
        /// </summary>
        public HomeCharacter GetCharacter(CharacterID id) =>
            _characters.TryGetValue(id, out var character) ? character : _characters[id] = new HomeCharacter { ID = id };
    }
}
