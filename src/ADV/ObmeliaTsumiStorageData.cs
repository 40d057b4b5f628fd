using System.Collections.Generic;

namespace ADV
{
    // What the event scenes remember: event flags, the music of the map and the event record, and each story's step
    public class ObmeliaTsumiStorageData
    {
        /// <summary>
        /// One shared store for all event scenes.
        /// </summary>
        public static ObmeliaTsumiStorageData Data { get; } = new();

        public readonly Flags EventContent = new();
        public readonly MapData MapStorageData = new();
        public readonly FlagRecords Flag1 = new();
        public readonly Members MemberList = new();

        public class Flags
        {
            /// <summary>
            /// Flags are only ever added here, never cleared; setting one twice has no effect.
            /// </summary>
            public readonly HashSet<int> _flags = new();
            public bool GetFlag(int id) => _flags.Contains(id);
            public void SetFlag(int id) => _flags.Add(id);
        }

        /// <summary>
        /// The map's music, by BGM track number.
        /// </summary>
        public class MapData { public int BGMID; }

        public class FlagRecords { public readonly EventRecord EventREC = new(); }

        public class EventRecord { public int CurrentBGM; }

        public class Members { public readonly Story MioFindRabbit = new(); }

        public class Story { public int EventIndex; }
    }
}
