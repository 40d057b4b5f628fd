/*
 * Keeps one saved mission per mission ID in memory. Storing again replaces the earlier copy and
 * passes the stored save to the callback.
 */
using System;
using System.Collections.Generic;
using Obmelia;
using PelleTec.Util.Saver;

namespace PelleTec.Data.SaveAndLoad
{
    // Saved copies of missions' states by mission
    public class MissionSaveStore
    {
        readonly Dictionary<MissionID, SaveMission> _saves = new();

        /// <summary>
        /// Null when nothing was stored.
        /// </summary>
        public SaveMission Get(MissionID missionID) => _saves.TryGetValue(missionID, out var save) ? save : null;

        public void AddOrUpdateDTO(MissionID missionID, SaveMission save, Action<SaveMission> onSaved)
        {
            _saves[missionID] = save;
            onSaved?.Invoke(save);
        }
    }
}
