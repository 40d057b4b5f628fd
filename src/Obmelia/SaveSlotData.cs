using System;

namespace Obmelia
{
    // What a save/load slot shows.
    public class SaveSlotData
    {
        public int SlotID;
        public string Name;
        /// <summary>
        /// The kind of time (local or UTC) is whatever the writer stored; nothing converts it here.
        /// </summary>
        public DateTime SaveTime;
        public int Day;
        public int Gold;
    }
}
