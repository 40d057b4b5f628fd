using UnityEngine;

namespace Obmelia.PlayScene
{
    public partial class MapSpot
    {
        // The marker's spot (kept apart from the clickable target) and the flag that keeps it locked until set.
        public class SpotInfo
        {
            public SpotID _spotID;
        }

        public enum EnumGroup
        {
            Fate,
        }

        public SpotInfo _spotInfo = new();
        /// <summary>
        /// Null means no story lock.
        /// </summary>
        [SerializeField] public SpotID? _lockHate;

        // Markers drawn at the same place (e.g. a spot and its later version): the first unlocked one is swapped in.
        [SerializeField] public SerializedDictionary<SpotID, MapSpot> _mapSpots = new();

        public Color color => _spriteRenderer.color;

        /// <summary>
        /// Null entries are skipped. "First" follows the dictionary's order, and the method returns
        /// null when no listed spot has been visited.
        /// </summary>
        public MapSpot GetSwapTo()
        {
            foreach (var spot in _mapSpots.Values)
                if (spot != null && (bool)Data.Get(spot._spot)) return spot;
            return null;
        }

        /// <summary>
        /// An empty string means the player can enter. A set lock whose spot is not yet visited
        /// gives the closed-way message, and every other refusal gives the late message.
        /// </summary>
        public string CannotEnterReason => CanEnter ? string.Empty
            : _lockHate is not null && !(bool)Data.Get(_lockHate, EnumGroup.Fate) ? "The way there is still closed."
            : "It is too late to go somewhere new.";

        // The player's progress as the map reads it: spots visited, items owned, story flags.
        public static class Data
        {
            /// <summary>
            /// A spot with no data counts as not visited.
            /// </summary>
            public static object Get(SpotID spotID) => DataRepositoryManager.Instance.GetSpotData(spotID)?.Visited ?? false;

            /// <summary>
            /// A null spot gives false; otherwise the spot's visited flag is used.
            /// </summary>
            public static object Get(SpotID? spotID, EnumGroup group) => spotID is { } id && (bool)Get(id);

            /// <summary>
            /// An item counts as owned only when IHave is above 0; missing data counts as not
            /// owned.
            /// </summary>
            public static object Get(ItemID itemID) => (DataRepositoryManager.Instance.GetItemData(itemID)?.IHave ?? 0) > 0;

            public static object Get(bool flag) => flag;
        }

        // Story flags that open or close map spots (none of this game's stories sets them yet).
        public static class MainStoryLoad
        {
            public static bool Give_Autographed_Picture;
            public static bool Cursed;
        }
    }

    public static class MapExtensions
    {
        // The time of day the map draws (sprites, locked spots at night).
        extension(Time)
        {
            public static TimeID current => TimeManager.CurrentTimeID;
        }

        extension(GameObject gameObject)
        {
            // Reuses an existing Animator or adds one, so reading this can add a component.
            public Animator _animator => gameObject.TryGetComponent<Animator>(out var animator) ? animator : gameObject.AddComponent<Animator>();
        }
    }
}
