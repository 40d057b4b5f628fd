/*
 * Gives GameSystem one instance of each story helper. The helpers read and write save data through
 * DataRepositoryManager and EventManager. They fall back to neutral values (favour 0, SpotID.None,
 * sector 0) when an entry or manager is missing.
 */
namespace Obmelia.PlayScene
{
    // What the story events ask of the play scene: favour levels, forcing an event, where the player is
    public partial class GameSystem
    {
        public readonly PlayTime PlayTimeSystem = new();
        public readonly Events EventSystem = new();
        public readonly Spots SpotSystem = new();
        public readonly Saves SaveSystem = new();
        public readonly Items InventoryManager = new();
        public readonly Characters CharacterManager = new();
        public SoundManager AudioManager => SoundManager.Instance;

        public class PlayTime
        {
            public readonly Favors Favor = new();
        }

        public class Favors
        {
            /// <summary>
            /// Static, so callers such as Takane_Wish.CanSet read it through the class. A character
            /// with no data counts as 0.
            /// </summary>
            public static int Get(CharacterID characterID) => DataRepositoryManager.Instance.GetCharacterData(characterID)?.Affection ?? 0;
            /// <summary>
            /// The thresholds are inclusive: a favour of exactly 50 passes this check, while 99
            /// fails the 100 check.
            /// </summary>
            public bool IsCharacterFavor50Plus(CharacterID characterID) => Get(characterID) >= 50;
            public bool IsCharacterFavor100Plus(CharacterID characterID) => Get(characterID) >= 100;
        }

        public class Events
        {
            // The event waits for its moment whatever its own condition says
            public void ForceActiveEvent(EventID eventID)
            {
                if (EventManager.Instance == null) return;
                // Ensure runs first so that an event with no scene class gets a ScenarioEvent
                // before it is activated. AddActivated ignores an ID already in the list.
                EventManager.Instance.Ensure(eventID);
                EventManager.Instance.AddActivated(eventID);
            }
        }

        // The cleared events are the completed ones of the save data
        public class Saves
        {
            /// <summary>
            /// The character ID is not consulted; only the event's saved state decides.
            /// </summary>
            public bool IsClearEvent(CharacterID characterID, EventID eventID) => EventManager.LoadState(eventID) == EventState.Complete;

            public void AddClearEventData(SaveData.ClearEventData data)
            {
                // A record with _isClear false changes nothing, so this path never resets a
                // completed event.
                if (data._isClear) EventManager.SaveState(data._eventID, EventState.Complete);
            }
        }

        public class Items
        {
            /// <summary>
            /// Missing item data counts as 0.
            /// </summary>
            public int GetCount(ItemID itemID) => DataRepositoryManager.Instance.GetItemData(itemID)?.IHave ?? 0;
        }

        public class Characters
        {
            /// <summary>
            /// Returns a new struct copy on each call, so changing currentFavor does not write back
            /// to the save data.
            /// </summary>
            public Favor GetCharacter(CharacterID characterID) => new() { currentFavor = Favors.Get(characterID) };
        }

        public struct Favor
        {
            public int currentFavor;
        }

        public partial class Spots
        {
            public SpotID CurrentSpot => SpotManager.Instance != null ? SpotManager.Instance.CurrentSpot : SpotID.None;
            public int CurrentSectorID => SpotManager.Instance != null ? SpotManager.Instance.CurrentSector : 0;
        }
    }
}
