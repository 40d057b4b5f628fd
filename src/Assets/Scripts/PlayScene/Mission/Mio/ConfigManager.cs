using System.Collections.Generic;
using Obmelia.GameSystem.DataInterface;
using Obmelia.PlayScene;

namespace Obmelia.GameSystem.Setting
{
    // The game's single config values (e.g. the line Mio says while she waits for a mission's items)
    public class ConfigManager : Singleton<ConfigManager>
    {
        public readonly Dictionary<ConfigID, int> Values = new()
        {
            { ConfigID.MioDialogueID, (int)DialogueID.MioMission_022 },
        };

        public int GetSingleValue(ConfigID configID) => Values.GetValueOrDefault(configID);
    }
}
