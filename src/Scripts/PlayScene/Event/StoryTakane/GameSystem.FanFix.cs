using System.Collections.Generic;
using SH.Data;
using UnityEngine;

namespace Obmelia.PlayScene
{
    public partial class GameSystem
    {
        public partial class Spots
        {
            public record Highlightable(GameObject GameObject);

            public readonly Dictionary<CharacterID, SpotID> CharacterSpots = new();
            public readonly Dictionary<SectorHighlightableID, Highlightable> HighlightableDictionary = new();
            public readonly Dictionary<EventID, GameObject> NextObjs = new();

            public void CharacterMove(CharacterID characterID, SpotID spotID) => CharacterSpots[characterID] = spotID;

            // The object an event's next step shows (e.g. the broken fan)
            public void ShowNextObj(EventID eventID)
            {
                if (NextObjs.TryGetValue(eventID, out var obj) && obj != null) obj.SetActive(true);
            }
        }
    }
}
