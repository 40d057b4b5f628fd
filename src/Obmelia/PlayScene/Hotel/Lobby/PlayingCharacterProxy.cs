/*
 * Shared singleton map of the characters playing now. CharacterMap is a dictionary whose Add also
 * pushes the new pair to an R3 subject, so anyone listening through ObserveAdd hears of each added
 * character. Each character holds its area as a reactive property that starts at None.
 */
using System.Collections.Generic;

namespace Obmelia.PlayScene.Hotel.Lobby
{
    // The characters playing in the hotel now, each with the area (zone) it stands in
    public class PlayingCharacterProxy
    {
        public static PlayingCharacterProxy Instance { get; } = new();

        public readonly CharacterMap PlayingCharacterMap = new();

        public class CharacterMap : Dictionary<CharacterID, PlayingCharacter>
        {
            readonly R3.Subject<KeyValuePair<CharacterID, PlayingCharacter>> _added = new();

            public R3.Observable<KeyValuePair<CharacterID, PlayingCharacter>> ObserveAdd() => _added;

            /// <summary>
            /// Hides Dictionary.Add with new: only calls through a CharacterMap-typed reference
            /// notify, the indexer never does, and a duplicate id throws before any notice.
            /// </summary>
            public new void Add(CharacterID id, PlayingCharacter character)
            {
                base.Add(id, character);
                _added.OnNext(new KeyValuePair<CharacterID, PlayingCharacter>(id, character));
            }
        }

        public class PlayingCharacter
        {
            public readonly R3.ReactiveProperty<PlayAreaType> Zone = new(PlayAreaType.None);

            public R3.Observable<PlayAreaType> GetPlayerZone() => Zone;
        }
    }
}
