namespace Obmelia.PlayScene
{
    // What the story events record in the play: flags of scenes seen, and the cleared heroine stories
    public static class SaveData
    {
        public static class EventData
        {
            /// <summary>
            /// A flag is stored as true in the story store, and nothing here ever clears it.
            /// </summary>
            public static void SetFlag(string name) => StoryManager.Instance.Store.SetValue(name, true);
            public static bool HasFlag(string name) => StoryManager.Instance.Store.GetValue<bool>(name);
        }

        public class ClearEventData
        {
            public CharacterID _character;
            public EventID _eventID;
            public bool _isClear;
        }
    }
}
