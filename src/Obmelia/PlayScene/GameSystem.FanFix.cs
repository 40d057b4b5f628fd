using System.Collections.Generic;
using System.Linq;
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
            // the scene's objects that can be lit up, by their ID (the scene holds them; the first of an ID)
            public Dictionary<SectorHighlightableID, Highlightable> HighlightableDictionary =>
                Object.FindObjectsByType<MonoBehaviour>(FindObjectsInactive.Include, FindObjectsSortMode.None).OfType<SH.UI.IHighlightable>()
                    .GroupBy(h => h.HighlightableID).ToDictionary(g => g.Key, g => new Highlightable(((MonoBehaviour)g.First()).gameObject));
            public readonly Dictionary<EventID, GameObject> NextObjs = new();

            /// <summary>
            /// Overwrites any earlier spot of that character.
            /// </summary>
            public void CharacterMove(CharacterID characterID, SpotID spotID) => CharacterSpots[characterID] = spotID;

            // The object an event's next step shows (e.g. the broken fan)
            public void ShowNextObj(EventID eventID)
            {
                // Unknown IDs and destroyed objects are ignored.
                if (NextObjs.TryGetValue(eventID, out var obj) && obj != null) obj.SetActive(true);
            }
        }
    }
}
