using System;
using System.Collections.Generic;
using Obmelia;
using PelleTec.Data.SaveAndLoad;

namespace Obmelia.PlayScene.UI
{
    // Saving from inside an event: the game goes to the slot, and the slot keeps the name it was saved under
    public class EventSaveAccess
    {
        public class SlotSave
        {
            public int SlotID;
            public string Name;
            public SyncSaveName SyncSaveName;
        }

        public static readonly Dictionary<int, SlotSave> Slots = new();

        public void SaveToSlot(int slotID, string saveName, Action<SlotSave> edit)
        {
            if (!SaveManager.Save(slotID)) return;
            var slot = Slots[slotID] = new SlotSave { SlotID = slotID, Name = saveName };
            edit?.Invoke(slot);
        }
    }
}
